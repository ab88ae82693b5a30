/*
 * Plain serializable data holders for Facebook work: login state, a page of friends read from
 * JSON, and the option sets for feed, friend-selector and direct request dialogs. None of them has
 * any behaviour. Callers fill the fields and read them back, and most string fields start empty
 * rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Facebook;

[Serializable]
public class TFBLoginData
{
    /// <summary>
    /// The defaults describe a logged-out user: false, with an empty id and an empty token rather
    /// than null strings.
    /// </summary>
    public bool    is_logged_in = false;
    public string  user_id      = string.Empty;
    public string  access_token = string.Empty;
}

[Serializable]
public class TFriends
{
    /// <summary>
    /// The field names match the JSON keys data, paging and summary, so a deserializer such as
    /// Json.NET maps them by name. Any of the three stays null when its key is absent from the
    /// response.
    /// </summary>
    public TFBFriend[] data;
    public TPage       paging;
    public TSumy       summary;
}

[Serializable]
public class TFBFriend
{
    public string   name;
    public string   id;
    public bool     installed;
}

[Serializable]
public class TPage
{
    public string   next;  
}


[Serializable]
public class TSumy
{
    public int   total_count;
}

[Serializable]
public class TFBSendFeedData
{
    public bool   IncludeProperties = false;

    public string   ToId            = string.Empty;
    public string   Link            = string.Empty;
    public string   LinkName        = string.Empty;
    public string   LinkCaption     = string.Empty;
    public string   LinkDescription = string.Empty;
    public string   Picture         = string.Empty;
    public string   MediaSource     = string.Empty;
    public string   ActionName      = string.Empty;
    public string   ActionLink      = string.Empty;
    public string   Reference       = string.Empty;

    /// <summary>
    /// The dictionary starts empty, so callers can add entries without creating it first.
    /// </summary>
    public Dictionary<string, string[]> Properties = new Dictionary<string, string[]>();

}

[Serializable]
public class TFBSendFriendSelectorData
{
    public string[]   ExcludeIds = null;
    public string     Title      = string.Empty;
    public string     Message    = "Derp";
    public string     Data       = "{}";
    public int?       Max        = null;  // instantiate as a int? (nullable int) and set it to null

}

/// <summary>
/// Data for Facebook Request Dialog
/// </summary>
[Serializable]
public class TFBSendDirectData
{
    public string[] ToID           = null;
    public string   Title          = string.Empty;
    public string   Message        = "Herp";
}

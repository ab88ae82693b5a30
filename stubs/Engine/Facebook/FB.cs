// Stand-in for the Facebook SDK for Unity (5.x/6.x FB class): a sign-in without network; login works only with a test account.
using System.Collections.Generic;
using Facebook;
using UnityEngine;

public delegate void FacebookDelegate(FBResult result);
public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);

public class FBResult
{
	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
	public Texture2D Texture { get; private set; } // no picture is ever fetched
}

public static class AppEventName
{
	public const string UnlockedAchievement = "fb_mobile_achievement_unlocked";
}

public static class AppEventParameterName
{
	public const string Description = "fb_description";
}

public static class FB
{
	// The account a login signs in as; only a test or the settings set it. Empty: every login is cancelled.
	public static string sTestAccount;

	public static string AppId = "";
	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		IsInitialized = true;
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		IsLoggedIn = IsInitialized && !string.IsNullOrEmpty(sTestAccount);
		string aId = (sTestAccount ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"");
		Answer(callback, new FBResult(IsLoggedIn
			? "{\"is_logged_in\":true,\"user_id\":\"" + aId + "\",\"access_token\":\"test-token-" + aId + "\"}"
			: "{\"is_logged_in\":false,\"cancelled\":true}"));
	}

	public static void Logout()
	{
		IsLoggedIn = false;
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		Reply(callback);
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData)
	{
		Reply(callback);
	}

	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null,
		int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		Reply(callback);
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
		string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
		string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
	{
		Reply(callback);
	}

	// The game was not opened through a link.
	public static void GetDeepLink(FacebookDelegate callback)
	{
		Answer(callback, new FBResult(""));
	}

	public static void ActivateApp() { }

	public static class AppEvents
	{
		public static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) { }
	}

	// Graph calls and dialogs: nothing is sent, so a signed-in call gets an empty answer.
	static void Reply(FacebookDelegate iCallback)
	{
		Answer(iCallback, IsLoggedIn ? new FBResult("{}") : new FBResult(null, "not signed in"));
	}

	static void Answer(FacebookDelegate iCallback, FBResult iResult)
	{
		if (iCallback != null)
			iCallback(iResult);
	}
}

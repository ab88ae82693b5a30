/*
 * Wraps Facebook SDK calls in a persistent singleton: init and app activation, login with
 * different permission sets, Graph API queries and posts, app requests and feed dialogs. Each call
 * accepts an optional FacebookDelegate, and when none is given the built-in callbacks parse
 * replies into ResultLogin, ResultApiCallMe or ResultApiCallFriend, or only log them. InitSet must
 * be called first, because it sets Self, keeps the object across scene loads and starts FB.Init.
 * LoginCallback ignores repeat callbacks for up to two seconds after a successful login, using
 * mFBLoginBackLock and a delayed FBLockStateChange.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Newtonsoft.Json;

public class TFBConsole : MonoBehaviour
{
	#region Self System
	/// <summary>
	/// Assigned by InitSet. It stays null until InitSet has run.
	/// </summary>
	public static TFBConsole Self;

	public void InitSet()
	{
		Self = this;

		// Renames the object to "TFBConsole" so it always carries the type's name.
		if (name != GetType().Name)
		{
			name = GetType().Name;
		}
		// DontDestroyOnLoad keeps this object, and so Self, alive across scene loads.
		DontDestroyOnLoad(this);

		// When the SDK was already initialized, only activation is reported. Otherwise
		// OnInitComplete reports it after FB.Init finishes.
		if (FB.IsInitialized)
		{
			CallFBActivateApp();
		}
		else { CallFBInit(); }
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// On resume (pauseStatus false), activation is reported again, but only after the SDK has
		// finished initializing.
		if (!pauseStatus && FB.IsInitialized)
		{
			CallFBActivateApp();
		}
	}
	#endregion

	#region Friend Filter
	/// <summary>
	/// Indexed by the integer value of TFBFriendFilterTypes. An enum value of 1 selects "app_users"
	/// and 2 selects "app_non_users". Index 0 is never sent, and a value above 2 would throw
	/// IndexOutOfRangeException.
	/// </summary>
	private string[] FriendFilterTypes = new string[]
		{
			"None (default)",
			"app_users",
			"app_non_users",
		};
	#endregion

	#region Callback
	/// <summary>
	/// These are filled only by the built-in callbacks and stay null until one succeeds. A
	/// caller-supplied callback leaves them unchanged.
	/// </summary>
	public TFBLoginData ResultLogin = null;
	public TFBFriend ResultApiCallMe = null;
	public TFriends ResultApiCallFriend = null;

	/// <summary>
	/// Holds the texture from the latest DefaultCallback response. DefaultCallback clears it on
	/// every call.
	/// </summary>
	protected UnityEngine.Texture2D lastResponseTexture;

	/// <summary>
	/// Set to true when FB.Init completes. Nothing in this class sets it back to false.
	/// </summary>
	public bool mCanLoggedIn = false;
    #endregion

    private string mDebugMsg;
	/// <summary>
	/// While true, LoginCallback drops incoming results. FBLockStateChange clears it two seconds
	/// after it was set.
	/// </summary>
	private bool mFBLoginBackLock = false;

    #region  Call Function

    #region Init
    public void CallFBInit()
	{
		// OnInitComplete runs once init finishes. OnHideUnity only logs whether the game is
		// visible.
		FB.Init(OnInitComplete, OnHideUnity);
	}

	public bool CheckLogin()
	{
		return FB.IsLoggedIn;
	}

	private void OnInitComplete()
	{
		mCanLoggedIn = true;
		CallFBActivateApp();
		UnityEngine.Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
	}

	private void OnHideUnity(bool isGameShown)
	{
		UnityEngine.Debug.Log("Is game showing? " + isGameShown);
	}
	#endregion

	#region Login & Api Call
	public void CallFBLogin(FacebookDelegate iCallBack = null)
	{
		if (iCallBack == null)
		{
			// Requests read permissions only. LoginCallback handles the result unless the caller
			// supplies a callback.
			FB.Login("public_profile,email,user_friends", LoginCallback);
		}
		else
		{
			FB.Login("public_profile,email,user_friends", iCallBack);
		}
	}

	public void CallFBLoginForPublish(FacebookDelegate iCallBack = null)
	{
		if (iCallBack == null)
		{
			// Requests only the publish permission, separately from the read permissions.
			FB.Login("publish_actions", LoginCallback);
		}
		else
		{
			FB.Login("publish_actions", iCallBack);
		}
	}

	public void CallFBLoginAndAction(FacebookDelegate iCallBack = null)
	{
		if (iCallBack == null)
		{
			FB.Login("public_profile,email,user_friends,publish_actions", LoginCallback);
		}
		else
		{
			FB.Login("public_profile,email,user_friends,publish_actions", iCallBack);
		}

		UnityEngine.Debug.Log("Do Facebook Login.");
	}

	public void CallFBLogout()
	{
		FB.Logout();
		UnityEngine.Debug.Log("Do Facebook Logout.");
	}

	public void CallApiGetMeInfo()
	{
		FB.API("Me?fields=id,name", HttpMethod.GET, ApiMeCallback);
	}

	public void CallApiGetFriendsInfo()
	{
		FB.API("Me/friends?fields=id,name", HttpMethod.GET, ApiFriendCallback);
	}

	public void CallApiGet(string iApiQuery, FacebookDelegate iCallBack)
	{
		// Generic GET. The caller's delegate gets the raw result, and no Result field is updated.
		FB.API(iApiQuery, HttpMethod.GET, iCallBack);
	}

	public void CallApiPostMe(string iMsg, FacebookDelegate iCallBack = null)
	{
		// The message is sent as the "message" form field. A null iCallBack is passed on
		// unchanged.
		var formData = new Dictionary<string, string>();
		formData.Add("message", iMsg);
		FB.API("/me/feed", HttpMethod.POST, iCallBack, formData);
	}
	#endregion

	#region  Need Login Function
	//엄밀하게는 Login 후 Callback을 받아야한다.
	public void CallAppRequestAsFriendSelector(TFBFriendFilterTypes iType, TFBSendFriendSelectorData iData, FacebookDelegate iCallBack = null)
	{
		var filters = new List<object>();
		int aType = (int)iType;
		// Index 0 adds no filter. When the list stays empty, null is passed so the SDK applies no
		// filter at all.
		if (aType > 0) filters.Add(FriendFilterTypes[aType]);

		// No recipient ids are given, so the dialog lets the user pick friends within the filters,
		// exclusions and maximum taken from iData.
		FB.AppRequest(
			message: iData.Message
			, to: null
			, filters: filters.Count > 0 ? filters : null
			, excludeIds: iData.ExcludeIds
			, maxRecipients: iData.Max
			, data: iData.Data
			, title: iData.Title
			, callback: iCallBack
		);
	}

	public void CallAppRequestAsDirectRequest(TFBSendDirectData iData, FacebookDelegate iCallBack = null)
	{
		// Sends straight to iData.ToID with no filters, exclusions or limit, and with empty
		// request data.
		FB.AppRequest(
			message: iData.Message
			, to: iData.ToID
			, filters: null
			, excludeIds: null
			, maxRecipients: null
			, data: ""
			, title: iData.Title
			, callback: iCallBack
		);
	}

	public void CallFBFeed(TFBSendFeedData iData, FacebookDelegate iCallBack = null)
	{
		FacebookDelegate aCallBack;
		// FeedCallback is used when the caller gives no delegate.
		if (iCallBack == null)
		{
			aCallBack = FeedCallback;
		}
		else
		{
			aCallBack = iCallBack;
		}

		Dictionary<string, string[]> aProperties = null;
		// Properties are sent only when IncludeProperties is set; otherwise null is passed even if
		// iData.Properties holds values.
		if (iData.IncludeProperties)
		{
			aProperties = iData.Properties;
		}

		FB.Feed(
			toId: iData.ToId
			, link: iData.Link
			, linkName: iData.LinkName
			, linkCaption: iData.LinkCaption
			, linkDescription: iData.LinkDescription
			, picture: iData.Picture
			, mediaSource: iData.MediaSource
			, actionName: iData.ActionName
			, actionLink: iData.ActionLink
			, reference: iData.Reference
			, properties: aProperties
			, callback: aCallBack
		);

	}
	#endregion Login Check

	#region Event Function
	public static void CallFBActivateApp()
	{
		FB.ActivateApp();
		UnityEngine.Debug.Log("CallFBActivateApp Done.");
	}

	public void CallAppEventLogEvent()
	{
		// Logs a fixed UnlockedAchievement event with no numeric value. It then passes a locally
		// built FBResult containing the app id to DefaultCallback, so only a log line results.
		var eventName = AppEventName.UnlockedAchievement;
		float? logValue = null;
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add(AppEventParameterName.Description, "Clicked 'Log AppEvent' button");

		FB.AppEvents.LogEvent(eventName, logValue, parameters);


		DefaultCallback(new FBResult("You may see results showing up at https://www.facebook.com/insights/" + FB.AppId + "?section=AppEvents"));
	}

	public void CallFBGetDeepLink()
	{
		FB.GetDeepLink(DefaultCallback);
	}

	private IEnumerator TakeScreenshotExample()
	{
		// Waits for the end of the frame so the frame has finished rendering before ReadPixels
		// copies the screen into an RGB24 texture with no mipmaps. The PNG is then posted to
		// me/photos as multipart form data.
		yield return new WaitForEndOfFrame();

		var width = Screen.width;
		var height = Screen.height;
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();

		byte[] screenshot = tex.EncodeToPNG();

		var wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
		wwwForm.AddField("message", "herp derp.  I did a thing!  Did I do this right?");

		FB.API("me/photos", HttpMethod.POST, DefaultCallback, wwwForm);
	}
	#endregion
	#endregion

	#region Call Callback
	public void DefaultCallback(FBResult result)
	{
		mDebugMsg = "Default FB CallBack >>";

		// Cleared before the checks so that a response without a texture never leaves an old one
		// behind.
		lastResponseTexture = null;

		// The checks run in a fixed order: error first, then text, then texture. Text takes
		// priority, so a texture is only kept when the text is empty.
		if (!string.IsNullOrEmpty(result.Error))
		{
			UnityEngine.Debug.LogWarning(mDebugMsg + "Error Response:\n" + result.Error);
		}
		else if (!string.IsNullOrEmpty(result.Text))
		{
			UnityEngine.Debug.Log(mDebugMsg + "Success Response:\n" + result.Text);
		}
		else if (result.Texture != null)
		{
			lastResponseTexture = result.Texture;

			UnityEngine.Debug.Log(mDebugMsg + "Success Response: texture\n");
		}
		else
		{
			UnityEngine.Debug.Log(mDebugMsg + "Empty Response\n");
		}
	}

	private void LoginCallback(FBResult result)
	{
		mDebugMsg = "FB Login Call Back >>";

		// Results arriving while the lock is set are dropped without any parsing.
		if (mFBLoginBackLock)
		{
			mDebugMsg += "Login Result Locking!!";
			UnityEngine.Debug.Log(mDebugMsg);
			return;
		}

		mFBLoginBackLock = true;
		// The lock always gets a two-second timer. Error and cancel paths release it at once, but
		// a successful login holds it until FBLockStateChange runs, so a second success within two
		// seconds is ignored.
		Invoke("FBLockStateChange", 2f);

		// The error is checked first, and FB.IsLoggedIn then tells a cancelled dialog apart from a
		// completed login.
		if (result.Error != null)
		{
			UnityEngine.Debug.LogWarning(mDebugMsg + "Error Response:\n" + result.Error);
			mFBLoginBackLock = false;
		}
		else if (!FB.IsLoggedIn)
		{
			UnityEngine.Debug.Log(mDebugMsg + "Login cancelled by Player");
			mFBLoginBackLock = false;
		}
		else
		{
			// The login payload text is parsed into TFBLoginData, whose user_id is logged below.
			ResultLogin = JsonConvert.DeserializeObject<TFBLoginData>(result.Text);

			mDebugMsg = mDebugMsg + "\n" + "UserID = " + ResultLogin.user_id + "\n" + "Login was successful!";
			UnityEngine.Debug.Log(mDebugMsg);
		}
	}

	private void FBLockStateChange()
	{
		// CancelInvoke drops any other pending timers of the same name, so overlapping lock timers
		// collapse into this single release.
		CancelInvoke("FBLockStateChange");
		if (mFBLoginBackLock) mFBLoginBackLock = false;
	}

	protected void ApiMeCallback(FBResult result)
	{
		mDebugMsg = "Api CallBack >>";
		if (!string.IsNullOrEmpty(result.Error))
        {
			UnityEngine.Debug.LogWarning(mDebugMsg + "Error Response:\n" + result.Error);
		}
		else if (!string.IsNullOrEmpty(result.Text))
        {
			// Parses the id and name returned by CallApiGetMeInfo's query.
			ResultApiCallMe = JsonConvert.DeserializeObject<TFBFriend>(result.Text);
			UnityEngine.Debug.Log(mDebugMsg + "Success Response:\n" + result.Text);
		}
		else
        {
			UnityEngine.Debug.Log(mDebugMsg + "Empty Response\n");
		}
	}

	protected void ApiFriendCallback(FBResult result)
	{
		mDebugMsg = "Api CallBack >>";
		if (!string.IsNullOrEmpty(result.Error))
        {
			UnityEngine.Debug.LogWarning(mDebugMsg + "Error Response:\n" + result.Error);
		}
		else if (!string.IsNullOrEmpty(result.Text))
        {
			// Parses the friend list returned by "Me/friends?fields=id,name".
			ResultApiCallFriend = JsonConvert.DeserializeObject<TFriends>(result.Text);
			UnityEngine.Debug.Log(mDebugMsg + "Success Response:\n" + result.Text);
		}
		else
        {
			UnityEngine.Debug.Log(mDebugMsg + "Empty Response\n");
		}
	}

	protected void FeedCallback(FBResult result)
	{
		mDebugMsg = "Api CallBack >>";
		if (!string.IsNullOrEmpty(result.Error))
			UnityEngine.Debug.LogWarning(mDebugMsg + "Error Response:\n" + result.Error);
		else if (!string.IsNullOrEmpty(result.Text))
		{
			var postId = JsonConvert.DeserializeObject<Dictionary<string, object>>(result.Text);

			List<string> aKeys = new List<string>();
			// Collects the reply's keys so that the first one can classify the result.
			foreach (KeyValuePair<string, object> aValue in postId)
			{
				aKeys.Add(aValue.Key);
			}

			// Only the first key is inspected: "id" counts as posted and "cancelled" as cancelled.
			// An empty object gets no classification but is still logged as a success response.
			if (aKeys.Count > 0)
			{
				if (aKeys[0] == "id")
				{
					mDebugMsg += "Post Success\n";
				}
				else if (aKeys[0] == "cancelled")
				{
					mDebugMsg += "Post Cancel\n";
				}
                else
                {
					mDebugMsg += "Other Msg : " + aKeys[0];
				}
			}
			mDebugMsg += "Success Response : " + result.Text;
			UnityEngine.Debug.Log(mDebugMsg);
		}
		else
        {
			UnityEngine.Debug.Log(mDebugMsg + "Empty Response\n");
		}
	}


	public void GetTokenForBussiness(FacebookDelegate iCallBack = null)
	{
		FacebookDelegate aCallBack;

		if (iCallBack == null)
		{
			aCallBack = GetTFBCallBack;
		}
		else
		{
			aCallBack = iCallBack;
		}
		// Adds link and token_for_business to the id and name fields. The default GetTFBCallBack
		// only logs the result.
		CallApiGet("Me?fields=id,name,link,token_for_business", aCallBack);
	}

	public void GetTFBCallBack(FBResult result)
	{
		mDebugMsg = "Api CallBack >>";
		if (!string.IsNullOrEmpty(result.Error))
		{
			UnityEngine.Debug.LogWarning(mDebugMsg + "Error Response:\n" + result.Error);
		}
		else if (!string.IsNullOrEmpty(result.Text))
		{
			UnityEngine.Debug.Log(mDebugMsg + "Success Response:\n" + result.Text);
		}
		else
        {
			UnityEngine.Debug.Log(mDebugMsg + "Empty Response\n");
		}
	}

	public void ShowQCFBShare()
    {
    }

	protected void ShowQCFBShareCallback(FBResult result)
    {
		mDebugMsg = "Api CallBack >>";
		if (!string.IsNullOrEmpty(result.Error))
        {
			UnityEngine.Debug.LogWarning(mDebugMsg + "Error Response:\n" + result.Error);
		}
		else if (!string.IsNullOrEmpty(result.Text))
		{
			var postId = JsonConvert.DeserializeObject<Dictionary<string, object>>(result.Text);

			List<string> aKeys = new List<string>();
			foreach (KeyValuePair<string, object> aValue in postId)
			{
				aKeys.Add(aValue.Key);
			}

			if (aKeys.Count > 0)
			{
				// Same classification as FeedCallback, except that "posted" and "post_id" also
				// count as success.
				if (aKeys[0] == "id" || aKeys[0] == "posted" || aKeys[0] == "post_id")
				{
					mDebugMsg += "Post Success\n";
				}
				else if (aKeys[0] == "cancelled")
				{
					mDebugMsg += "Post Cancel\n";
				}
				else
				{
					mDebugMsg += "Other Msg : " + aKeys[0];
				}
			}


			mDebugMsg += "Success Response : " + result.Text;
			UnityEngine.Debug.Log(mDebugMsg);
		}
		else
        {
			UnityEngine.Debug.Log(mDebugMsg + "Empty Response\n");
		}
	}
	#endregion
}

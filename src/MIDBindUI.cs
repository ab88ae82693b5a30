/*
 * Builds and drives the account-binding screen: Init wires each frame's button to a handler name
 * on this object and lays the frames out, and in some builds it replaces them all with one
 * provider frame. SetKind must be called before Show or any handler, because mKind chooses between
 * the bind path and the sign-in path everywhere. Handlers either move to another screen through
 * TLoginManager's ReturnTitle and SetBackBtn, which take method names as strings, or run an
 * external login and then a GIDMgr coroutine. The Facebook result handler is guarded by
 * mFBLoginBackLock against repeated callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Newtonsoft.Json;
using UnityEngine;

public class MIDBindUI : MBaseUI
{
	/// <summary>
	/// Must run once, after the object is parented under Anchor2D and scaled, because all placement
	/// uses local positions. mSelfBtnWord, mFBBtnWord and mUCBtnWord are assigned here and written
	/// by Show, so calling Show before Init throws on a null TextMesh.
	/// </summary>
	public void Init()
	{
		UIButtonMessage selfBtn = base.AddComponent<UIButtonMessage>("Frame_1");
		this.mSelfBtnWord = selfBtn.GetComponent<TextMesh>("Btn/Word");
		TDynamicTextManager.Self.AddFont(this.mSelfBtnWord);
		TextMesh selfTitle = selfBtn.GetComponent<TextMesh>("Word_1");
		TDynamicTextManager.Self.AddFont(selfTitle);
		selfTitle.text = TUITextManager.Self.GetUIText(200471).ToHtmlColor("#FFFF99");
		TextMesh selfDesc = selfBtn.GetComponent<TextMesh>("Word_2");
		TDynamicTextManager.Self.AddFont(selfDesc);
		selfDesc.text = TUITextManager.Self.GetUIText(200472).ToHtmlColor("#66FFff");
		// Each frame gets a collider 650 by 120 with its center moved 300 along x and -50 along z.
		// UIButtonMessage then sends functionName to target on click.
		BoxCollider boxCollider = selfBtn.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(650f, 120f, 0f);
		boxCollider.center = new Vector3(300f, 0f, -50f);
		selfBtn.target = base.gameObject;
		selfBtn.trigger = UIButtonMessage.Trigger.OnClick;
		// functionName is a plain string, so renaming SelfBindEvent, FBBindEvent, FastLogin or a
		// provider handler breaks the click without a compile error.
		selfBtn.functionName = "SelfBindEvent";
		UIButtonMessage fbBtn = base.AddComponent<UIButtonMessage>("Frame_2");
		this.mFBBtnWord = fbBtn.GetComponent<TextMesh>("Btn/Word");
		TDynamicTextManager.Self.AddFont(this.mFBBtnWord);
		TextMesh fbTitle = fbBtn.GetComponent<TextMesh>("Word_1");
		TDynamicTextManager.Self.AddFont(fbTitle);
		fbTitle.text = TUITextManager.Self.GetUIText(200473).ToHtmlColor("#FFFF99");
		TextMesh fbDesc = fbBtn.GetComponent<TextMesh>("Word_2");
		TDynamicTextManager.Self.AddFont(fbDesc);
		fbDesc.text = TUITextManager.Self.GetUIText(200474).ToHtmlColor("#66FFff");
		boxCollider = fbBtn.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(650f, 120f, 0f);
		boxCollider.center = new Vector3(300f, 0f, -50f);
		fbBtn.target = base.gameObject;
		fbBtn.trigger = UIButtonMessage.Trigger.OnClick;
		fbBtn.functionName = "FBBindEvent";
		UIButtonMessage fastBtn = base.AddComponent<UIButtonMessage>("Frame_0");
		TextMesh fastBtnText = fastBtn.GetComponent<TextMesh>("Btn/Word");
		TDynamicTextManager.Self.AddFont(fastBtnText);
		fastBtnText.text = TUITextManager.Self.GetUIText(200531);
		TextMesh fastTitle = fastBtn.GetComponent<TextMesh>("Word_1");
		TDynamicTextManager.Self.AddFont(fastTitle);
		fastTitle.text = TUITextManager.Self.GetUIText(200531).ToHtmlColor("#FFFF99");
		TextMesh fastDesc = fastBtn.GetComponent<TextMesh>("Word_2");
		TDynamicTextManager.Self.AddFont(fastDesc);
		fastDesc.text = TUITextManager.Self.GetUIText(200532).ToHtmlColor("#66FFff");
		boxCollider = fastBtn.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(650f, 120f, 0f);
		boxCollider.center = new Vector3(300f, 0f, -50f);
		fastBtn.target = base.gameObject;
		fastBtn.trigger = UIButtonMessage.Trigger.OnClick;
		fastBtn.functionName = "FastLogin";
		// row counts the frames already stacked, and each frame goes to y = 317.5339 - 121 * row.
		// With FB enabled, FB takes row 0 (y 317.5339) and the self frame takes row 1 (y
		// 196.5339). When sCloseFB is set, FB is hidden and the self frame takes row 0.
		int row = 0;
		fastBtn.gameObject.SetActive(false);
		TIDSetData data = GIDMgr.GetData();
		if (data.NowAcount == null || data.NowAcount == string.Empty)
		{
			fastBtn.gameObject.SetActive(false);
		}
		if (!DefineCenter.sCloseFB)
		{
			fbBtn.LocalPostion(new Vector3(-307.4299f, 317.5339f - 121f * row, -8.583068E-05f));
			row++;
		}
		else
		{
			fbBtn.gameObject.SetActive(false);
		}
		selfBtn.LocalPostion(new Vector3(-307.4299f, 317.5339f - 121f * row, -8.583068E-05f));
		row++;
		UIButtonMessage ucBtn = base.AddComponent<UIButtonMessage>("Frame_3");
		// mUCBtnWord must be assigned even though this frame stays inactive, because Show writes
		// its text.
		this.mUCBtnWord = ucBtn.GetComponent<TextMesh>("Btn/Word");
		TDynamicTextManager.Self.AddFont(this.mUCBtnWord);
		TextMesh ucTitle = ucBtn.GetComponent<TextMesh>("Word_1");
		TDynamicTextManager.Self.AddFont(ucTitle);
		ucTitle.text = TUITextManager.Self.GetUIText(200475).ToHtmlColor("#FFFF99");
		TextMesh ucDesc = ucBtn.GetComponent<TextMesh>("Word_2");
		TDynamicTextManager.Self.AddFont(ucDesc);
		ucDesc.text = TUITextManager.Self.GetUIText(200476).ToHtmlColor("#66FFff");
		ucBtn.gameObject.SetActive(false);
		// In these builds a copy of the self frame, named Frame_4, goes to the top slot and every
		// other frame is hidden, so that frame is the only choice. The branches differ only in the
		// stored TextMesh field, the label suffix and the handler name.
		if (DefineCenter.sDefineKind == eDefineKind.Puzzle_Android_TWPlay168)
		{
			GameObject frame = GBuild.BuildGameObject(selfBtn.gameObject);
			frame.name = "Frame_4";
			frame.transform.parent = fbBtn.transform.parent;
			frame.LocalScale(fbBtn.transform.localScale);
			frame.LocalPostion(new Vector3(-307.4299f, 317.5339f, -8.583068E-05f));
			// The built frame is expected to already carry a UIButtonMessage and a BoxCollider, so
			// they are read with GetComponent rather than added. The collider is then reset to the
			// shared size.
			UIButtonMessage loginBtn = frame.GetComponent<UIButtonMessage>();
			this.m168BtnWord = loginBtn.GetComponent<TextMesh>("Btn/Word");
			TDynamicTextManager.Self.AddFont(this.m168BtnWord);
			TextMesh loginTitle = loginBtn.GetComponent<TextMesh>("Word_1");
			TDynamicTextManager.Self.AddFont(loginTitle);
			loginTitle.text = TUITextManager.Self.GetUIText(0) + "Play168".ToHtmlColor("#FFFF99");
			TextMesh loginDesc = loginBtn.GetComponent<TextMesh>("Word_2");
			TDynamicTextManager.Self.AddFont(loginDesc);
			loginDesc.text = TUITextManager.Self.GetUIText(0) + "Login".ToHtmlColor("#66FFff");
			boxCollider = loginBtn.GetComponent<BoxCollider>();
			boxCollider.size = new Vector3(650f, 120f, 0f);
			boxCollider.center = new Vector3(300f, 0f, -50f);
			loginBtn.target = base.gameObject;
			loginBtn.trigger = UIButtonMessage.Trigger.OnClick;
			loginBtn.functionName = "Play168LoginEvent";
			// The inner Btn child is hidden, so the whole frame acts as the button through its
			// collider.
			loginBtn.FindChild("Btn").gameObject.SetActive(false);
			selfBtn.gameObject.SetActive(false);
			fbBtn.gameObject.SetActive(false);
			fastBtn.gameObject.SetActive(false);
			ucBtn.gameObject.SetActive(false);
		}
		else if (DefineCenter.sDefineKind == eDefineKind.Puzzle_IOS_SC91 || DefineCenter.sDefineKind == eDefineKind.Puzzle_Android_SC91)
		{
			GameObject frame = GBuild.BuildGameObject(selfBtn.gameObject);
			frame.name = "Frame_4";
			frame.transform.parent = fbBtn.transform.parent;
			frame.LocalScale(fbBtn.transform.localScale);
			frame.LocalPostion(new Vector3(-307.4299f, 317.5339f, -8.583068E-05f));
			UIButtonMessage loginBtn = frame.GetComponent<UIButtonMessage>();
			this.m91BtnWord = loginBtn.GetComponent<TextMesh>("Btn/Word");
			TDynamicTextManager.Self.AddFont(this.m91BtnWord);
			TextMesh loginTitle = loginBtn.GetComponent<TextMesh>("Word_1");
			TDynamicTextManager.Self.AddFont(loginTitle);
			loginTitle.text = TUITextManager.Self.GetUIText(0) + "91".ToHtmlColor("#FFFF99");
			TextMesh loginDesc = loginBtn.GetComponent<TextMesh>("Word_2");
			TDynamicTextManager.Self.AddFont(loginDesc);
			loginDesc.text = TUITextManager.Self.GetUIText(0) + "Login".ToHtmlColor("#66FFff");
			boxCollider = loginBtn.GetComponent<BoxCollider>();
			boxCollider.size = new Vector3(650f, 120f, 0f);
			boxCollider.center = new Vector3(300f, 0f, -50f);
			loginBtn.target = base.gameObject;
			loginBtn.trigger = UIButtonMessage.Trigger.OnClick;
			loginBtn.functionName = "SC91LoginEvent";
			loginBtn.FindChild("Btn").gameObject.SetActive(false);
			selfBtn.gameObject.SetActive(false);
			fbBtn.gameObject.SetActive(false);
			fastBtn.gameObject.SetActive(false);
			ucBtn.gameObject.SetActive(false);
		}
		else if (DefineCenter.sDefineKind == eDefineKind.Puzzle_IOS_SCAppHelper)
		{
			GameObject frame = GBuild.BuildGameObject(selfBtn.gameObject);
			frame.name = "Frame_4";
			frame.transform.parent = fbBtn.transform.parent;
			frame.LocalScale(fbBtn.transform.localScale);
			frame.LocalPostion(new Vector3(-307.4299f, 317.5339f, -8.583068E-05f));
			UIButtonMessage loginBtn = frame.GetComponent<UIButtonMessage>();
			this.mPPBtnWord = loginBtn.GetComponent<TextMesh>("Btn/Word");
			TDynamicTextManager.Self.AddFont(this.mPPBtnWord);
			TextMesh loginTitle = loginBtn.GetComponent<TextMesh>("Word_1");
			TDynamicTextManager.Self.AddFont(loginTitle);
			loginTitle.text = TUITextManager.Self.GetUIText(0) + "PP".ToHtmlColor("#FFFF99");
			TextMesh loginDesc = loginBtn.GetComponent<TextMesh>("Word_2");
			TDynamicTextManager.Self.AddFont(loginDesc);
			loginDesc.text = TUITextManager.Self.GetUIText(0) + "Login".ToHtmlColor("#66FFff");
			boxCollider = loginBtn.GetComponent<BoxCollider>();
			boxCollider.size = new Vector3(650f, 120f, 0f);
			boxCollider.center = new Vector3(300f, 0f, -50f);
			loginBtn.target = base.gameObject;
			loginBtn.trigger = UIButtonMessage.Trigger.OnClick;
			loginBtn.functionName = "SCPPLoginEvent";
			loginBtn.FindChild("Btn").gameObject.SetActive(false);
			selfBtn.gameObject.SetActive(false);
			fbBtn.gameObject.SetActive(false);
			fastBtn.gameObject.SetActive(false);
			ucBtn.gameObject.SetActive(false);
		}
		else if (DefineCenter.sDefineKind == eDefineKind.Puzzle_Android_SCUC)
		{
			GameObject frame = GBuild.BuildGameObject(selfBtn.gameObject);
			frame.name = "Frame_4";
			frame.transform.parent = fbBtn.transform.parent;
			frame.LocalScale(fbBtn.transform.localScale);
			frame.LocalPostion(new Vector3(-307.4299f, 317.5339f, -8.583068E-05f));
			UIButtonMessage loginBtn = frame.GetComponent<UIButtonMessage>();
			this.mSCUCBtnWord = loginBtn.GetComponent<TextMesh>("Btn/Word");
			TDynamicTextManager.Self.AddFont(this.mSCUCBtnWord);
			TextMesh loginTitle = loginBtn.GetComponent<TextMesh>("Word_1");
			TDynamicTextManager.Self.AddFont(loginTitle);
			loginTitle.text = TUITextManager.Self.GetUIText(0) + "UC".ToHtmlColor("#FFFF99");
			TextMesh loginDesc = loginBtn.GetComponent<TextMesh>("Word_2");
			TDynamicTextManager.Self.AddFont(loginDesc);
			loginDesc.text = TUITextManager.Self.GetUIText(0) + "Login".ToHtmlColor("#66FFff");
			boxCollider = loginBtn.GetComponent<BoxCollider>();
			boxCollider.size = new Vector3(650f, 120f, 0f);
			boxCollider.center = new Vector3(300f, 0f, -50f);
			loginBtn.target = base.gameObject;
			loginBtn.trigger = UIButtonMessage.Trigger.OnClick;
			loginBtn.functionName = "SCUCLoginEvent";
			loginBtn.FindChild("Btn").gameObject.SetActive(false);
			selfBtn.gameObject.SetActive(false);
			fbBtn.gameObject.SetActive(false);
			fastBtn.gameObject.SetActive(false);
			ucBtn.gameObject.SetActive(false);
		}
		// This runs after the provider branches and overrides the row layout. For KR the self
		// frame moves to the top slot and FB is hidden.
		if (CSystem.cLanguage == "KR")
		{
			selfBtn.LocalPostion(new Vector3(-307.4299f, 317.5339f, -8.583068E-05f));
			fbBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 0 selects the bind path and any other value the sign-in path. Show reads it, so set it
	/// before Show.
	/// </summary>
	public void SetKind(int iKind)
	{
		this.mKind = iKind;
	}

	/// <summary>
	/// Destroys the whole screen object; TIDBindMgr.Free calls this after detaching the screen and
	/// freeing its bundle.
	/// </summary>
	public void Free()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Sets the title and the three stored button labels from mKind, then calls base.Show. The
	/// provider-frame labels are not changed here.
	/// </summary>
	public override void Show()
	{
		if (this.mKind == 0)
		{
			TLoginManager.Self.mUI.ShowTitle(TUITextManager.Self.GetUIText(26));
			this.mSelfBtnWord.text = TUITextManager.Self.GetUIText(26);
			this.mFBBtnWord.text = TUITextManager.Self.GetUIText(26);
			this.mUCBtnWord.text = TUITextManager.Self.GetUIText(26);
		}
		else
		{
			TLoginManager.Self.mUI.ShowTitle(TUITextManager.Self.GetUIText(27));
			this.mSelfBtnWord.text = TUITextManager.Self.GetUIText(200477);
			this.mFBBtnWord.text = TUITextManager.Self.GetUIText(200477);
			this.mUCBtnWord.text = TUITextManager.Self.GetUIText(200477);
		}
		base.Show();
	}

	/// <summary>
	/// Clears the fast-login flag, then goes to the ID set screen when mKind is 0 and to the ID
	/// input screen otherwise. For KR with mKind 0 it opens mIDPage and returns without UnShow, so
	/// this screen stays up, and SelfBindEventForKR continues the ID set path later.
	/// </summary>
	public void SelfBindEvent()
	{
		GMsgLogin.sIsFastLogin = false;
		if (this.mKind == 0)
		{
			if (CSystem.cLanguage == "KR")
			{
				TIDBindMgr.Self.mIDPage.gameObject.SetActive(true);
				return;
			}
			// ReturnTitle receives the name of the method to call on this object. ToIDSet and the
			// other private transitions are referenced only as strings, so renaming them needs the
			// strings updated.
			TLoginManager.Self.mUI.ReturnTitle(base.gameObject, "ToIDSet");
		}
		else
		{
			TLoginManager.Self.mUI.ReturnTitle(base.gameObject, "ToIDInput");
		}
		this.UnShow();
	}

	public void SelfBindEventForKR()
	{
		TLoginManager.Self.mUI.ReturnTitle(base.gameObject, "ToIDSet");
		this.UnShow();
	}

	/// <summary>
	/// Makes the ID set screen current and points its back button at IDSetToIDBind, which returns
	/// here.
	/// </summary>
	private void ToIDSet()
	{
		TLoginManager.Self.mUI.mNowUI = TIDSetManager.Self.mUI;
		TIDSetManager.Self.mUI.Show();
		TLoginManager.Self.mUI.ShowTitle(TUITextManager.Self.GetUIText(26));
		TLoginManager.Self.mUI.SetBackBtn(TIDSetManager.Self.mUI.gameObject, "IDSetToIDBind");
	}

	/// <summary>
	/// Makes the ID input screen current and points its back button at IDInputToIDBind, which
	/// returns here.
	/// </summary>
	private void ToIDInput()
	{
		TLoginManager.Self.mUI.mNowUI = TIDInputManager.Self.mUI;
		TIDInputManager.Self.mUI.Show();
		TLoginManager.Self.mUI.ShowTitle("         " + TUITextManager.Self.GetUIText(27));
		TLoginManager.Self.mUI.SetBackBtn(TIDInputManager.Self.mUI.gameObject, "IDInputToIDBind");
	}

	/// <summary>
	/// This is the back target of this screen. For KR it also hides both pages that SelfBindEvent
	/// may have opened, then returns to ID select through BackToIDSelect.
	/// </summary>
	private void ToIDSelect()
	{
		if (CSystem.cLanguage == "KR")
		{
			TIDBindMgr.Self.mAgreePage.gameObject.SetActive(false);
			TIDBindMgr.Self.mIDPage.gameObject.SetActive(false);
		}
		TLoginManager.Self.mUI.ReturnTitle(base.gameObject, "BackToIDSelect");
		this.UnShow();
	}

	private void BackToIDSelect()
	{
		TLoginManager.Self.mUI.mNowUI = TIDSelectManager.Self.mUI;
		TIDSelectManager.Self.mUI.Show();
		TLoginManager.Self.mUI.ShowTitle(TUITextManager.Self.GetUIText(25));
		TLoginManager.Self.mUI.SetBackBtn(TLoginManager.Self.mUI.gameObject, "BackLogin");
	}

	/// <summary>
	/// Returns from a sub-screen and restores the title that path used: ID input uses text 27 with
	/// leading spaces, and ID set (below) uses 26. Both set the back target to ToIDSelect.
	/// </summary>
	private void IDInputToIDBind()
	{
		TLoginManager.Self.mUI.mNowUI = TIDBindMgr.Self.mUI;
		TIDBindMgr.Self.mUI.Show();
		TLoginManager.Self.mUI.ShowTitle("         " + TUITextManager.Self.GetUIText(27));
		TLoginManager.Self.mUI.SetBackBtn(TIDBindMgr.Self.mUI.gameObject, "ToIDSelect");
	}

	private void IDSetToIDBind()
	{
		TLoginManager.Self.mUI.mNowUI = TIDBindMgr.Self.mUI;
		TIDBindMgr.Self.mUI.Show();
		TLoginManager.Self.mUI.ShowTitle(TUITextManager.Self.GetUIText(26));
		TLoginManager.Self.mUI.SetBackBtn(TIDBindMgr.Self.mUI.gameObject, "ToIDSelect");
	}

	/// <summary>
	/// Hides this screen and activates the server list, then ReturnTitle calls IDSetToSeverSelect
	/// on the server UI object.
	/// </summary>
	public void IDBlindToSeverList()
	{
		this.UnShow();
		TServerManager.Self.mUI.gameObject.SetActive(true);
		TLoginManager.Self.mUI.ReturnTitle(TServerManager.Self.mUI.gameObject, "IDSetToSeverSelect");
	}

	public void ToIDBlind()
	{
		// Re-showing refreshes the labels from the current mKind.
		this.Show();
	}

	/// <summary>
	/// Clears the fast-login flag and starts the Facebook login; the result arrives in
	/// LoginCallback.
	/// </summary>
	public void FBBindEvent()
	{
		GMsgLogin.sIsFastLogin = false;
		TFBConsole.Self.CallFBLogin(new FacebookDelegate(this.LoginCallback));
		Debug.Log("FBLogin Call!!");
	}

	/// <summary>
	/// Only the first callback within a 3-second window is processed. The lock is set here and
	/// cleared at once on error or cancel, both of which also close the connection. On success it
	/// stays set until FBLockStateChange runs.
	/// </summary>
	private void LoginCallback(FBResult result)
	{
		string logText = "FB Login Call Back >>";
		if (this.mFBLoginBackLock)
		{
			logText = logText + "Login Result Locking!!";
			Debug.Log(logText);
			return;
		}
		this.mFBLoginBackLock = true;
		// The timed release is scheduled on every path. Where error or cancel has already cleared
		// the lock, FBLockStateChange only cancels the pending invoke.
		base.Invoke("FBLockStateChange", 3f);
		if (result.Error != null)
		{
			Debug.LogWarning(logText + "Error Response:\n" + result.Error);
			this.mFBLoginBackLock = false;
			TConnectManager.Self.Close();
			return;
		}
		if (!FB.IsLoggedIn)
		{
			Debug.Log(logText + "Login cancelled by Player");
			this.mFBLoginBackLock = false;
			TConnectManager.Self.Close();
			return;
		}
		// ResultLogin must be set before FBBind starts, because FBBind reads user_id and
		// access_token from it.
		TFBConsole.Self.ResultLogin = JsonConvert.DeserializeObject<TFBLoginData>(result.Text);
		logText = logText + "\nUserID = " + TFBConsole.Self.ResultLogin.user_id + "\nLogin was successful!";
		MGameSys.Self.StartCoroutine(this.FBBind());
		Debug.Log(logText);
	}

	private void FBLockStateChange()
	{
		base.CancelInvoke("FBLockStateChange");
		if (this.mFBLoginBackLock)
		{
			this.mFBLoginBackLock = false;
		}
	}

	/// <summary>
	/// These two are another success and failure entry point. The (0) suffix on message 200500
	/// separates this failure from FBBind's missing-user-id case, which uses (1).
	/// </summary>
	public void FBLoginSucessEvent()
	{
		MGameSys.Self.StartCoroutine(this.FBBind());
	}

	public void FBLoginFailEvent(global::Prime31.P31Error error)
	{
		TConnectManager.Self.Close();
		MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200500) + "(0)", string.Empty, null);
	}

	/// <summary>
	/// A null or empty user_id closes the connection and shows the error with (1). Otherwise it
	/// waits on GIDMgr with user_id, access_token and tag FB, binding when mKind is 0 and signing
	/// in otherwise.
	/// </summary>
	public IEnumerator FBBind()
	{
		if (TFBConsole.Self.ResultLogin.user_id == string.Empty || TFBConsole.Self.ResultLogin.user_id == null)
		{
			TConnectManager.Self.Close();
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200500) + "(1)", string.Empty, null);
		}
		else
		{
			if (this.mKind == 0)
			{
				yield return MGameSys.Self.StartCoroutine(GIDMgr.GetSendBlindAcount(TFBConsole.Self.ResultLogin.user_id, TFBConsole.Self.ResultLogin.access_token, "FB"));
			}
			else
			{
				yield return MGameSys.Self.StartCoroutine(GIDMgr.GetSignin(TFBConsole.Self.ResultLogin.user_id, TFBConsole.Self.ResultLogin.access_token, "FB"));
			}
		}
		yield break;
	}

	/// <summary>
	/// The only handler that sets sIsFastLogin to true; it skips binding and goes straight to the
	/// server list.
	/// </summary>
	public void FastLogin()
	{
		GMsgLogin.sIsFastLogin = true;
		this.IDBlindToSeverList();
	}

	/// <summary>
	/// In the Windows editor the external login is skipped and FastLogin runs instead. Otherwise
	/// the success handler is subscribed before Login is called, so the event cannot be missed.
	/// </summary>
	private void Play168LoginEvent()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			this.FastLogin();
			return;
		}
		MPlay168Connector.OnLoginSuccess += this.Play168LoginSuccess;
		MPlay168Connector.Login();
	}

	private void Play168LoginSuccess(string iMessage)
	{
		// Unsubscribes first, so one subscription handles exactly one success.
		MPlay168Connector.OnLoginSuccess -= this.Play168LoginSuccess;
		MGameSys.DoStartCoroutine(this.LoginProcessPlay168());
	}

	/// <summary>
	/// Sends memberId, with GSecurity.Encrypt(memberId) as the token and tag 16, and chooses bind
	/// or sign-in by mKind in the same way as FBBind.
	/// </summary>
	private IEnumerator LoginProcessPlay168()
	{
		if (this.mKind == 0)
		{
			yield return MGameSys.DoStartCoroutine(GIDMgr.GetSendBlindAcount(MPlay168Connector.memberId, GSecurity.Encrypt(MPlay168Connector.memberId), "16"));
		}
		else
		{
			yield return MGameSys.DoStartCoroutine(GIDMgr.GetSignin(MPlay168Connector.memberId, GSecurity.Encrypt(MPlay168Connector.memberId), "16"));
		}
		yield break;
	}

	private int mKind;

	private TextMesh mSelfBtnWord;

	private TextMesh mFBBtnWord;

	private TextMesh mUCBtnWord;

	private TextMesh m91BtnWord;

	private TextMesh m168BtnWord;

	private TextMesh mSCUCBtnWord;

	private TextMesh mPPBtnWord;

	/// <summary>
	/// Set while a Facebook result is being handled. It is public, so other code may read or clear
	/// it.
	/// </summary>
	public bool mFBLoginBackLock;
}

using UnityEngine;

/// <summary>
/// A new account: the account and password typed are bound through the account web service
/// (GIDMgr.GetSendBlindAcount), then the server list comes.
/// </summary>
public class MIDSetUI : MBaseUI
{
	// Kind of the game's own accounts in the web service (FB and 16 are the platforms').
	public const string cSelfKind = "0";

	private UIInput mAcount;
	private UIInput mPassword;

	public void Init()
	{
		mAcount = GetComponent<UIInput>("Acount");
		mPassword = GetComponent<UIInput>("Password");
		SetBtn("OkBtn", "OkBtnEvent");
	}

	private void OkBtnEvent()
	{
		MGameSys.Self.StartCoroutine(GIDMgr.GetSendBlindAcount(mAcount.text, mPassword.text, cSelfKind));
	}

	public void IDSetToSeverList()
	{
		TLoginManager.Self.mUI.LoginToSeverSelect();
	}

	/// <summary>
	/// Back to the bind screen (the back button).
	/// </summary>
	private void IDSetToIDBind()
	{
		UnShow();
		TIDBindMgr.Self.mUI.gameObject.SetActive(true);
		TLoginManager.Self.mUI.ReturnTitle(TIDBindMgr.Self.mUI.gameObject, "IDSetToIDBind");
	}
}

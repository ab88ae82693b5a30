using UnityEngine;

/// <summary>
/// An existing account: sign in with the account and password typed (GIDMgr.GetSignin), or ask the account web
/// service to reset the account, so that it can be bound again.
/// </summary>
public class MIDInputUI : MBaseUI
{
	// Title of the new-account screen.
	private const int cIDSetTitleTextID = 26;

	private UIInput mAcount;
	private UIInput mPassword;

	public void Init()
	{
		mAcount = GetComponent<UIInput>("Acount");
		mPassword = GetComponent<UIInput>("Password");
		SetBtn("OkBtn", "OkBtnEvent");
		SetBtn("ResetBtn", "ResetBtnEvent");
	}

	private void OkBtnEvent()
	{
		MGameSys.Self.StartCoroutine(GIDMgr.GetSignin(mAcount.text, mPassword.text, MIDSetUI.cSelfKind));
	}

	private void ResetBtnEvent()
	{
		MGameSys.Self.StartCoroutine(GIDMgr.GetResetAcount(mAcount.text, 1));
	}

	/// <summary>
	/// The reset was confirmed: the account is unbound.
	/// </summary>
	public void RestAcount()
	{
		MGameSys.Self.StartCoroutine(GIDMgr.GetResetAcount(mAcount.text, 2));
	}

	public void IDInputToSeverSelect()
	{
		TLoginManager.Self.mUI.LoginToSeverSelect();
	}

	/// <summary>
	/// The account can be bound again: on to the new-account screen.
	/// </summary>
	public void IDInputToIDSet()
	{
		UnShow();
		TLoginManager.Self.mUI.mNowUI = TIDSetManager.Self.mUI;
		TIDSetManager.Self.mUI.Show();
		TLoginManager.Self.mUI.ShowTitle(TUITextManager.Self.GetUIText(cIDSetTitleTextID));
		TLoginManager.Self.mUI.SetBackBtn(TIDSetManager.Self.mUI.gameObject, "IDSetToIDBind");
	}

	/// <summary>
	/// Back to the bind screen (the back button).
	/// </summary>
	private void IDInputToIDBind()
	{
		UnShow();
		TIDBindMgr.Self.mUI.gameObject.SetActive(true);
		TLoginManager.Self.mUI.ReturnTitle(TIDBindMgr.Self.mUI.gameObject, "IDInputToIDBind");
	}
}

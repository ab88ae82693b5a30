using UnityEngine;

/// <summary>
/// The saved accounts: the five last signed in (Acount.xml) and the one bound on this device; tapping one signs
/// in with it. New and Old lead to the bind screen, to make an account or to sign in with another.
/// </summary>
public class MIDSelectUI : MBaseUI
{
	private const int cSlotNum = 5;
	// Words of New and Old: a new account, sign in.
	private const int cNewTextID = 26, cOldTextID = 27;

	public void Init()
	{
		for (int i = 0; i < cSlotNum; i++)
			SetBtn("Acount" + i, "AcountBtnEvent").AddComponent<MItem>().mIdx = i;
		SetBtn("LocalBtn", "LocalBtnEvent");
		SetBtn("NewBtn", "NewBtnEvent");
		SetBtn("OldBtn", "OldBtnEvent");
		GetComponent<TextMesh>("NewBtn/Word").text = TUITextManager.Self.GetUIText(cNewTextID);
		GetComponent<TextMesh>("OldBtn/Word").text = TUITextManager.Self.GetUIText(cOldTextID);
	}

	public override void ShowFinish()
	{
		TIDSetData aData = GIDMgr.GetData();
		for (int i = 0; i < cSlotNum; i++)
		{
			GetComponent<TextMesh>("Acount" + i + "/Word").text = aData.AccountAy[i];
			FindChild("Acount" + i).gameObject.SetActive(!string.IsNullOrEmpty(aData.AccountAy[i]));
		}
		GetComponent<TextMesh>("LocalBtn/Word").text = aData.LocalAcount;
		FindChild("LocalBtn").gameObject.SetActive(!string.IsNullOrEmpty(aData.LocalAcount));
	}

	private void AcountBtnEvent(GameObject iBtn)
	{
		GIDMgr.AlreadySignUp(iBtn.GetComponent<MItem>().mIdx);
	}

	private void LocalBtnEvent()
	{
		GIDMgr.AlreadyLocalSign();
	}

	private void NewBtnEvent()
	{
		ToIDBind(0, "IDSetToIDBind");
	}

	private void OldBtnEvent()
	{
		ToIDBind(1, "IDInputToIDBind");
	}

	private void ToIDBind(int iKind, string iFunc)
	{
		UnShow();
		TIDBindMgr.Self.mUI.gameObject.SetActive(true);
		TIDBindMgr.Self.mUI.SetKind(iKind);
		TLoginManager.Self.mUI.ReturnTitle(TIDBindMgr.Self.mUI.gameObject, iFunc);
	}

	/// <summary>
	/// A saved account signed in: on to the server list.
	/// </summary>
	public void SuccessToLogin()
	{
		TLoginManager.Self.mUI.SuccessToLogin();
	}
}

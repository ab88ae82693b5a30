using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The login title: the player's id, Start (sign in again with the account used last) and Switch account (the
/// saved accounts), and the title bar with its back button that the account screens over it use.
/// </summary>
public class MLoginUI : MBaseUI
{
	private const int cStartTextID = 1;
	private const int cSwitchTextID = 2;
	// Title of the saved accounts.
	private const int cIDSelectTitleTextID = 25;

	public TextMesh mUserID;
	public MBaseUI mNowUI;
	// The lords standing on the login map while a new player chooses a role.
	public List<SangoAvatar> mLoginNpcList = new List<SangoAvatar>();
	private TextMesh mTitle;
	private UIButtonMessage mBackBtn;

	public void Init()
	{
		mUserID = GetComponent<TextMesh>("UserID");
		mTitle = GetComponent<TextMesh>("Title");
		mBackBtn = AddComponent<UIButtonMessage>("BackBtn");
		GetComponent<TextMesh>("StartBtn/Word").text = TUITextManager.Self.GetUIText(cStartTextID);
		GetComponent<TextMesh>("SwitchBtn/Word").text = TUITextManager.Self.GetUIText(cSwitchTextID);
		mTitle.gameObject.SetActive(false);
		SetBackBtn(null, null);
		mUserID.text = GIDMgr.NowUserID();
		SetBtn("StartBtn", "StartBtnEvent");
		SetBtn("SwitchBtn", "SwitchBtnEvent");
	}

	/// <summary>
	/// Signs in again with the account used last; with none saved yet, the saved accounts come instead.
	/// </summary>
	private void StartBtnEvent()
	{
		if (string.IsNullOrEmpty(GIDMgr.NowUserID()))
			SwitchBtnEvent();
		else
			GIDMgr.SetNowAcount();
	}

	private void SwitchBtnEvent()
	{
		if (mNowUI != null)
			mNowUI.UnShow();
		mNowUI = TIDSelectManager.Self.mUI;
		mNowUI.Show();
		ShowTitle(TUITextManager.Self.GetUIText(cIDSelectTitleTextID));
		SetBackBtn(gameObject, "BackLogin");
	}

	/// <summary>
	/// Back from the saved accounts to the title (the back button).
	/// </summary>
	private void BackLogin()
	{
		mNowUI.UnShow();
		mNowUI = null;
		ReturnTitle(null, null);
	}

	/// <summary>
	/// The account is signed in: the screen shown goes, and the server list comes.
	/// </summary>
	public void LoginToSeverSelect()
	{
		if (mNowUI != null)
			mNowUI.UnShow();
		TServerManager.Self.mUI.gameObject.SetActive(true);
		ReturnTitle(TServerManager.Self.mUI.gameObject, "IDSetToSeverSelect");
	}

	/// <summary>
	/// The account has no player yet: the title's buttons and the screen shown go, and the lords to choose from
	/// come onto the login map (three, four on the table board), with their cut-scenes.
	/// </summary>
	public void DoNewPlayer()
	{
		if (mNowUI != null)
			mNowUI.UnShow();
		mNowUI = null;
		FindChild("StartBtn").gameObject.SetActive(false);
		FindChild("SwitchBtn").gameObject.SetActive(false);
		TCutsceneMgr.Init();
		if (mLoginNpcList.Count > 0) return;
		int[] aLordAy = CSystem.cLoginMapType == (int)TLoginMapType.TABLE_BOARD ? new[] { 9, 1, 5, 10028 } : new[] { 9, 1, 5 };
		foreach (int aID in aLordAy)
		{
			GameObject aLord = new GameObject("Npc" + aID);
			TLoginMap.Self.mMapObj.AddChild(aLord);
			aLord.AddComponent<BoxCollider>();
			SangoAvatar aAvatar = aLord.AddComponent<SangoAvatar>();
			StartCoroutine(aAvatar.SetNPCID(aID));
			aLord.AddComponent<TNpcTouch>();
			mLoginNpcList.Add(aAvatar);
		}
	}

	public void SuccessToLogin()
	{
		LoginToSeverSelect();
	}

	public void ShowTitle(string iTitle)
	{
		mTitle.text = iTitle;
		mTitle.gameObject.SetActive(true);
	}

	public void ShowTileNoBackBtn(string iTitle)
	{
		ShowTitle(iTitle);
		SetBackBtn(null, null);
	}

	/// <summary>
	/// Points the back button at iTarget.iFunc; null hides it.
	/// </summary>
	public void SetBackBtn(GameObject iTarget, string iFunc)
	{
		mBackBtn.target = iTarget;
		mBackBtn.functionName = iFunc;
		mBackBtn.gameObject.SetActive(iTarget != null);
	}

	/// <summary>
	/// Takes the title bar away, then sends iFunc to iTarget.
	/// </summary>
	public void ReturnTitle(GameObject iTarget, string iFunc)
	{
		mTitle.gameObject.SetActive(false);
		SetBackBtn(null, null);
		if (iTarget != null)
			iTarget.SendMessage(iFunc, SendMessageOptions.DontRequireReceiver);
	}
}

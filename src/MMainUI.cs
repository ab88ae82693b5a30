using UnityEngine;

/// <summary>
/// The lobby main menu: the top bar (title, back button, a second button on the right and the player's id), the black frame put behind
/// popups, the mask laid over the menu while the award page is up, the PVP button and the words of the menu
/// buttons, and the prompts shown when the soldier or equipment store is full.
/// </summary>
public class MMainUI : MBaseUI
{
	// Texts: the soldier store is full, the equipment store is full, and the prompts' title.
	private const int cSoldierFullTextID = 200071, cToolFullTextID = 200072, cNoticeTextID = 100009;
	// The PVP button's icon when no PVP award waits.
	private const string cPVPBtnPic = "BtnIconPic_0005";
	// The menu buttons whose words are hidden while the award page is up.
	private static readonly string[] cMenuBtnAy = { "WarBtn", "SoldierBtn", "PVPBtn", "KachaBtn", "StoreBtn", "FriendBtn" };

	public static TextMesh[] mWordAy = new TextMesh[0];

	public MBaseUI mNowUI;
	public GameObject mBlackFrame;
	public TextMesh mManID;
	public BoxCollider mActMaskBox;
	public UISprite mPVPBtnPic;
	// A PVP rank award waits: the award page shows it before the timed gifts.
	public bool bPVPAward;
	// The attack team was changed in siege PvE mode: the leader's weapon shown in the lobby is to be rebuilt.
	public bool mIsWeapChange;

	private TextMesh mTitle;
	private UIButtonMessage mBackBtn;
	private UIButtonMessage mRightBtn;

	public void Init()
	{
		mTitle = GetComponent<TextMesh>("Title");
		mBackBtn = AddComponent<UIButtonMessage>("BackBtn");
		mRightBtn = AddComponent<UIButtonMessage>("RightBtn");
		mManID = GetComponent<TextMesh>("ManID");
		mManID.text = GManData.mPlayer.ManID.ToString();
		mManID.gameObject.SetActive(false);
		mBlackFrame = FindChild("BlackFrame").gameObject;
		mBlackFrame.SetActive(false);
		mActMaskBox = AddComponent<BoxCollider>("ActMask");
		mActMaskBox.enabled = false;
		mPVPBtnPic = GetComponent<UISprite>("PVPBtn/Pic");
		mPVPBtnPic.spriteName = cPVPBtnPic;

		mWordAy = new TextMesh[cMenuBtnAy.Length];
		for (int i = 0; i < cMenuBtnAy.Length; i++)
			mWordAy[i] = GetComponent<TextMesh>(cMenuBtnAy[i] + "/Word");
		HideBar();
	}

	/// <summary>
	/// Leaves the screen shown: the top bar goes, then iFunc is sent to iTarget, the screen gone back to.
	/// </summary>
	public void RetrunBack(GameObject iTarget, string iFunc)
	{
		HideBar();
		mNowUI = null;
		if (iTarget != null)
			iTarget.SendMessage(iFunc, SendMessageOptions.DontRequireReceiver);
	}

	private void HideBar()
	{
		mTitle.gameObject.SetActive(false);
		mBackBtn.target = null;
		mBackBtn.functionName = null;
		mBackBtn.gameObject.SetActive(false);
		mRightBtn.target = null;
		mRightBtn.functionName = null;
		mRightBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// False, after saying so, when a store holds more than it has room for (gifts can overfill it).
	/// </summary>
	public bool CheckBoxNum()
	{
		if (GManData.mNowItemNum > GManData.mMaxItemNum)
		{
			ShowSoldierBox(null);
			return false;
		}
		if (GManData.mNowEItemNum > GManData.mMaxEItemNum)
		{
			ShowToolBox(null);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Says the soldier store is full; iOnClose runs when the box is closed.
	/// </summary>
	public void ShowSoldierBox(TOnEvent iOnClose)
	{
		MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(cSoldierFullTextID), TUITextManager.Self.GetUIText(cNoticeTextID), iOnClose);
	}

	/// <summary>
	/// Says the equipment store is full; iOnClose runs when the box is closed.
	/// </summary>
	public void ShowToolBox(TOnEvent iOnClose)
	{
		MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(cToolFullTextID), TUITextManager.Self.GetUIText(cNoticeTextID), iOnClose);
	}

	// The lobby's upper objects (the player's bar) and the three buttons at the top right.
	private const string cMoveUpObj = "MoveUpObj", cRightTopBtn = "RightTopBtn";

	/// <summary>
	/// Shows or hides the menu buttons, for a screen that covers the lobby.
	/// </summary>
	public void SwitchAllBtn(bool iShow)
	{
		foreach (string aBtn in cMenuBtnAy)
			FindChild(aBtn).gameObject.SetActive(iShow);
	}

	public void MoveUpObj(bool iShow)
	{
		FindChild(cMoveUpObj).gameObject.SetActive(iShow);
	}

	public void RightTopThreeBtn(bool iShow)
	{
		FindChild(cRightTopBtn).gameObject.SetActive(iShow);
	}

	/// <summary>
	/// Keeps only the system part of the menu, the top right buttons, over a scene screen (guild boss).
	/// </summary>
	public void ShowSystem()
	{
		SwitchAllBtn(false);
		RightTopThreeBtn(true);
	}

	/// <summary>
	/// Leaves the guild boss for the guild's map; the guild boss screen is freed, to be built anew next time.
	/// </summary>
	public void ToGuildScene()
	{
		MGameSys.DoStartCoroutine(TGuildBossManager.Free());
		MGameSys.DoStartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Guild));
	}
}

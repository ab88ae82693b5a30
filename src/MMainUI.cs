using System.Collections;
using UnityEngine;

/// <summary>
/// The lobby main menu: the top bar (title, back button, a second button on the right and the player's id), the black frame put behind
/// popups, the mask laid over the menu while the award page is up, the PVP button and the words of the menu
/// buttons, and the prompts shown when the soldier or equipment store is full.
/// The menu buttons open the lobby's screens (StoreBtn the store hub, PVPBtn the PVP screen, KachaBtn the gacha
/// lobby, STABtn the energy items, SoldierBtn the soldier menu: SoldierMenu/SoldierListBtn, ToolListBtn, SoulListBtn, ToolUpgradeBtn and PVPTeamBuildBtn) and
/// are hidden while a screen is up; its back button brings them back (ToGame). WarBtn opens the battle-kind menu.
/// GuildBossBtn and BossBtn lead to the guild boss's and the world boss's maps; leaving the guild map or the boss map
/// (ToNormalMap) brings the normal map back.
/// </summary>
public class MMainUI : MBaseUI
{
	// Texts: the soldier store is full, the equipment store is full, and the prompts' title.
	private const int cSoldierFullTextID = 200071, cToolFullTextID = 200072, cNoticeTextID = 100009;
	// Text: the soldier menu's title.
	private const int cSoldierMenuTextID = 10184;
	// The PVP button's icon when no PVP award waits.
	private const string cPVPBtnPic = "BtnIconPic_0005";
	// The menu buttons whose words are hidden while the award page is up.
	private static readonly string[] cMenuBtnAy = { "WarBtn", "SoldierBtn", "PVPBtn", "KachaBtn", "StoreBtn" };
	// The buttons to the guild boss's map and the world boss's map.
	private static readonly string[] cMapBtnAy = { "GuildBossBtn", "BossBtn" };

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
	// The energy button opens the energy items only while this is set (the war confirm clears it while it is up).
	public bool mIsSTABtn = true;
	// The team build screen is up (the war confirm clears it while it is up).
	public bool mIsTeamBuild;

	private TextMesh mTitle;
	private UIButtonMessage mBackBtn;
	private UIButtonMessage mRightBtn;
	private GameObject mSoldierMenu;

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

		SetBtn("WarBtn", "WarBtnEvent");
		SetBtn("StoreBtn", "StoreBtnEvent");
		SetBtn("PVPBtn", "PVPBtnEvent");
		SetBtn("KachaBtn", "KachaBtnEvent");
		SetBtn(cSTABtn, "STABtnEvent");
		SetBtn("SoldierBtn", "SoldierBtnEvent");
		SetBtn("GuildBossBtn", "GuildBossBtnEvent");
		SetBtn("BossBtn", "BossBtnEvent");
		SetBtn("SoldierMenu/SoldierListBtn", "SoldierListBtnEvent");
		SetBtn("SoldierMenu/ToolListBtn", "ToolListBtnEvent");
		SetBtn("SoldierMenu/SoulListBtn", "SoulListBtnEvent");
		SetBtn("SoldierMenu/ToolUpgradeBtn", "ToolUpgradeBtnEvent");
		SetBtn("SoldierMenu/PVPTeamBuildBtn", "PVPTeamBuildBtnEvent");
		mSoldierMenu = FindChild("SoldierMenu").gameObject;
		mSoldierMenu.SetActive(false);
	}

	/// <summary>
	/// The lobby again, the screen shown having closed itself: the menu buttons come back.
	/// </summary>
	public void ToGame()
	{
		SwitchAllBtn(true);
	}

	/// <summary>
	/// Closes the screen shown (mNowUI) and its top bar, and goes back to the lobby.
	/// </summary>
	public void ToLobby()
	{
		if (mNowUI != null)
			mNowUI.UnShow();
		RetrunBack(gameObject, "ToGame");
	}

	// Loads a screen (iInit, its manager's Init), then hides the menu buttons and opens it with iEntry.
	private IEnumerator OpenScreen(IEnumerator iInit, TOnEvent iEntry)
	{
		yield return MGameSys.DoStartCoroutine(iInit);
		SwitchAllBtn(false);
		iEntry();
	}

	private void WarBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenScreen(InitWar(), () => TWarKindManager.Self.mUI.ToWarKind()));
	}

	// The battle-kind menu, and the stage list that its entries other than the boss war open (they find it loaded).
	private IEnumerator InitWar()
	{
		yield return MGameSys.DoStartCoroutine(TMainWarUIManager.Init());
		yield return MGameSys.DoStartCoroutine(TWarKindManager.Init());
		yield return MGameSys.DoStartCoroutine(TFriendHelpManager.Init());
	}

	private void StoreBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenScreen(TStoreManager.Init(), () => TStoreManager.Self.mUI.Show()));
	}

	private void PVPBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenScreen(TPVPManager.Init(), () => TPVPManager.Self.mUI.Show()));
	}

	private void KachaBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenScreen(TKachaLobbyManager.Init(), () => TKachaLobbyManager.Self.mUI.Show()));
	}

	private void STABtnEvent()
	{
		if (mIsSTABtn)
			MGameSys.DoStartCoroutine(OpenScreen(TSTAInfoManager.Init(), () => TSTAInfoManager.Self.mUI.Show()));
	}

	// The guild boss's map (its reply changes the map).
	private void GuildBossBtnEvent()
	{
		SwitchAllBtn(false);
		GMsgPVP.Send_GuildBoss_Msg(2);
	}

	// The world boss's map (its reply changes the map).
	private void BossBtnEvent()
	{
		SwitchAllBtn(false);
		GMsgPVP.Send_WorldBoss_Msg(2);
	}

	/// <summary>
	/// Leaves the guild map or the boss map, their screen with it, for the normal map.
	/// </summary>
	public void ToNormalMap()
	{
		ToLobby();
		MGameSys.DoStartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Normal));
	}

	private void SoldierBtnEvent()
	{
		SwitchAllBtn(false);
		SoldierListToSoldierMenu();
	}

	/// <summary>
	/// Shows the soldier menu; the screens it opens come back to it through this (TSoldierMenuManager.mObj).
	/// </summary>
	public void SoldierListToSoldierMenu()
	{
		mSoldierMenu.SetActive(true);
		TMainUIManger.Self.BackBtn("SoldierMenuToMain", gameObject, TUITextManager.Self.GetUIText(cSoldierMenuTextID));
	}

	private void SoldierMenuToMain()
	{
		mSoldierMenu.SetActive(false);
		RetrunBack(gameObject, "ToGame");
	}

	private void SoldierListBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenScreen(TSoldierListManager.Init(), () =>
		{
			mSoldierMenu.SetActive(false);
			TSoldierListManager.Self.mUI.SoldierMenuToSoldierList();
		}));
	}

	private void ToolListBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenScreen(TToolListManager.Init(), () =>
		{
			mSoldierMenu.SetActive(false);
			TToolListManager.Self.mUI.SoldierMenuToToolList();
		}));
	}

	private void SoulListBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenScreen(TSoulListManager.Init(), () =>
		{
			mSoldierMenu.SetActive(false);
			TSoulListManager.Self.mUI.SoldierMenuToSoulList();
		}));
	}

	private void ToolUpgradeBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenScreen(TToolUpgradeManager.Init(), () =>
		{
			mSoldierMenu.SetActive(false);
			TToolUpgradeManager.Self.mUI.SoldierMenuToToolUpgrade();
		}));
	}

	private void PVPTeamBuildBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenScreen(TPVPTeamBuildManager.Init(), () =>
		{
			mSoldierMenu.SetActive(false);
			TPVPTeamBuildManager.Self.mUI.gameObject.SetActive(true);
			TPVPTeamBuildManager.Self.mUI.SoldierMenuToPVPTeamBuild();
		}));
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

	// The lobby's upper objects (the player's bar), the three buttons at the top right and the energy button.
	private const string cMoveUpObj = "MoveUpObj", cRightTopBtn = "RightTopBtn", cSTABtn = "STABtn";

	/// <summary>
	/// Shows or hides the menu buttons and the energy button, for a screen that covers the lobby.
	/// </summary>
	public void SwitchAllBtn(bool iShow)
	{
		foreach (string aBtn in cMenuBtnAy)
			FindChild(aBtn).gameObject.SetActive(iShow);
		foreach (string aBtn in cMapBtnAy)
			FindChild(aBtn).gameObject.SetActive(iShow);
		FindChild(cSTABtn).gameObject.SetActive(iShow);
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

/*
 * Boots the client and keeps the shared UI and camera objects alive across scene loads. Awake sets
 * Self, builds the NGUI root with an orthographic UI camera and Anchor2D under it, and parents the
 * 3D main camera to this object. It also adds the message box, scene-change and music components
 * and wires the socket callbacks and reply table. Start then loads the text, font, info box and
 * connection managers in turn, opens the loading screen, runs the update check and hands the table
 * loaders to MLoadUI. Update services the socket and the server clock every frame.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's root object. It holds the cameras and the 2D UI anchor, runs the boot (settings, text, the
/// loading screen and its table loaders, then the login title) and lives through scene loads.
/// </summary>
public class MGameSys : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; the screen managers start their coroutines on it, so Self must exist before
	/// any of them runs, and those coroutines stop if this object is destroyed or deactivated.
	/// </summary>
	public static MGameSys Self;

	private const int cLinkFailTextID = 100010;
	/// <summary>
	/// Real time at the previous Update; starting at 0, the first frame adds all the time since
	/// startup.
	/// </summary>
	private float mLastRealTime;

	public GameObject Anchor2D;
	public Camera mCamera2D;
	public Camera mCamera3D;
	public Camera mCamera;
	public int mMemoryLevel = 1;
	public bool IsFacebookAccount;
	public TTimeEvent mTimeEvent = new TTimeEvent();
	public MMusic mMusic;

	public static Coroutine DoStartCoroutine(IEnumerator iRoutine)
	{
		// Lets classes that are not MonoBehaviours run coroutines on the root object.
		return Self.StartCoroutine(iRoutine);
	}

	public void LoadingIsOpen(bool iOpen = true, eLoadAnimState iKind = eLoadAnimState.None)
	{
		// MLoadUI.Self is set up by MLoadUI.Init in Start, so this needs Start to have reached
		// that call.
		MLoadUI.Self.Open(iOpen, iKind);
	}

	/// <summary>
	/// Builds the NGUI root (UIRoot/Camera/Anchor) and the 3D camera.
	/// </summary>
	void Awake()
	{
		Self = this;
		// Keeping this object also keeps its children, the 3D camera among them; the UI root is a
		// separate root object and so needs its own call.
		DontDestroyOnLoad(gameObject);

		GameObject aRoot = new GameObject("UIRoot");
		aRoot.AddComponent<UIRoot>();
		DontDestroyOnLoad(aRoot);
		mCamera2D = new GameObject("Camera").AddComponent<Camera>();
		mCamera2D.orthographic = true;
		mCamera2D.AddComponent<UICamera>();
		// AddChild copies the root's layer to the camera and keeps its local origin.
		aRoot.AddChild(mCamera2D.gameObject);
		Anchor2D = new GameObject("Anchor");
		// Every screen manager parents its prefab under Anchor2D, so all screens render through
		// this camera.
		mCamera2D.AddChild(Anchor2D);

		mCamera3D = new GameObject("Main Camera").AddComponent<Camera>();
		// The tag is what Camera.main looks for.
		mCamera3D.tag = "MainCamera";
		mCamera3D.AddComponent<Color3Grading>().enabled = false;
		gameObject.AddChild(mCamera3D.gameObject);
		mCamera = mCamera3D;

		new GameObject().AddComponent<MMessageBox>();
		gameObject.AddComponent<MMapChanSys>().mScene = EScene.Login;
		mMusic = gameObject.AddComponent<MMusic>();

		// Link failure and disconnect share LinkFail, and the reply handlers are registered here
		// in Awake, before Start runs.
		GSocket.Initialization();
		GSocket.sOnConnect = GSocket.HandleAfterLink;
		GSocket.sOnLinkFail = LinkFail;
		GSocket.sOnDiconnect = LinkFail;
		AddMsgProcs();
	}

	void Update()
	{
		GSocket.Update();
		// The server clock runs on from what the server last sent, by the real time of each frame.
		GManData.mSeverTime.AddSeconds(Time.realtimeSinceStartup - mLastRealTime);
		mLastRealTime = Time.realtimeSinceStartup;
		// The card pictures' flashing labels ("+n", "@bonus").
		if (TSoldierPicManager.Self != null)
			TSoldierPicManager.Self.Update();
	}

	/// <summary>
	/// Registers the reply handler of every game-server message; a reply carries its request's numbers.
	/// </summary>
	private static void AddMsgProcs()
	{
		// Each entry maps a message number and sub-number to its reply handler; the four war-entry
		// kinds all share Rec_IntoWar_Msg.
		GSocket.AddMsgProcs(GMsgLogin.cMsgNo, GMsgLogin.cLogin, GMsgLogin.Rec_Login_Msg);
		GSocket.AddMsgProcs(GMsgCreatePlayer.cMsgNo, GMsgCreatePlayer.cCheckName, GMsgCreatePlayer.Rec_CheckName_Msg);
		GSocket.AddMsgProcs(GMsgCreatePlayer.cMsgNo, GMsgCreatePlayer.cCreatePlayer, GMsgCreatePlayer.Rec_CreatePlayer_Msg);
		GSocket.AddMsgProcs(GMsgFriend.cMsgNo, GMsgFriend.cCheckEntertainCode, GMsgFriend.Rec_CheckEntertainCode_Msg);
		GSocket.AddMsgProcs(GMsgFriend.cMsgNo, GMsgFriend.cGetRankPlayers, GMsgFriend.Rec_GetRankPlayers_Msg);
		GSocket.AddMsgProcs(GMsgCommon.cMsgNo, GMsgCommon.cGetPlayerData, GMsgCommon.Rec_GetPlayerData_Msg);
		// The store replies use literal number pairs; Rec_AddSTA_Msg sits under 3 rather than 6.
		GSocket.AddMsgProcs(6, 1, GMsgStore.Rec_StoreBuy_Msg);
		GSocket.AddMsgProcs(6, 2, GMsgStore.Rec_CapsuleToy_Msg);
		GSocket.AddMsgProcs(6, 3, GMsgStore.Rec_BuyJewel_Msg);
		GSocket.AddMsgProcs(6, 4, GMsgStore.Rec_LoginGift_Msg);
		GSocket.AddMsgProcs(6, 5, GMsgStore.Rec_GetPrizeBox_Msg);
		GSocket.AddMsgProcs(3, 9, GMsgStore.Rec_AddSTA_Msg);
		GSocket.AddMsgProcs(6, 6, GMsgStore.Rec_Revive_Msg);
		GSocket.AddMsgProcs(6, 8, GMsgStore.Rec_BuyPoint_Msg);
		GSocket.AddMsgProcs(GMsgPVP.cMsgNo, GMsgPVP.cCrossServerPVP, GMsgPVP.Rec_CrossServerPVP_Msg);
		GSocket.AddMsgProcs(GMsgPVP.cMsgNo, GMsgPVP.cGuildBoss, GMsgPVP.Rec_GuildBoss_Msg);
		GSocket.AddMsgProcs(GMsgPVP.cMsgNo, GMsgPVP.cWorldBoss, GMsgPVP.Rec_WorldBoss_Msg);
		GSocket.AddMsgProcs(GMsgPVP.cMsgNo, GMsgPVP.cSiegeAlly, GMsgPVP.Rec_SiegeAlly_Msg);
		GSocket.AddMsgProcs(GMsgSoliderItem.cMsgNo, GMsgSoliderItem.cPVPTeamBuild, GMsgSoliderItem.Rec_PVPTeamBuild_Msg);
		GSocket.AddMsgProcs(GMsgSoliderItem.cMsgNo, GMsgSoliderItem.cChangePVPTeam, GMsgSoliderItem.Rec_ChangePVPTeam_Msg);
		GSocket.AddMsgProcs(GMsgSoliderItem.cMsgNo, GMsgSoliderItem.cChangeTeam, GMsgSoliderItem.Rec_ChangeTeam_Msg);
		GSocket.AddMsgProcs(GMsgSoliderItem.cMsgNo, GMsgSoliderItem.cItemEquip, GMsgSoliderItem.Rec_ItemEquip_Msg);
		GSocket.AddMsgProcs(GMsgWar.cMsgNo, GMsgWar.cIntoSiegeWar, GMsgWar.Rec_IntoSiegeWar_Msg);
		GSocket.AddMsgProcs(GMsgWar.cMsgNo, GMsgWar.cQuickRaid, GMsgWar.Rec_QuickRaid_Msg);
		GSocket.AddMsgProcs(GMsgWar.cMsgNo, GMsgWar.cIntoNormalWar, GMsgWar.Rec_IntoWar_Msg);
		GSocket.AddMsgProcs(GMsgWar.cMsgNo, GMsgWar.cIntoYYWar, GMsgWar.Rec_IntoWar_Msg);
		GSocket.AddMsgProcs(GMsgWar.cMsgNo, GMsgWar.cIntoLubuWar, GMsgWar.Rec_IntoWar_Msg);
		GSocket.AddMsgProcs(GMsgWar.cMsgNo, GMsgWar.cIntoNormalWarAuto, GMsgWar.Rec_IntoWar_Msg);
		GSocket.AddMsgProcs(GMsgWar.cMsgNo, GMsgWar.cWarFight, GMsgWar.Rec_WarFight_Msg);
		GSocket.AddMsgProcs(GMsgWar.cMsgNo, GMsgWar.cWarEnd, GMsgWar.Rec_WarEnd_Msg);
		GSocket.AddMsgProcs(GMsgGiftBouns.cMsgNo, GMsgGiftBouns.cActivityGift, GMsgGiftBouns.Rec_ActivityGift_Msg);
		GSocket.AddMsgProcs(GMsgGiftBouns.cMsgNo, GMsgGiftBouns.cEvaluate, GMsgGiftBouns.Rec_Evaluate_Msg);
		GSocket.AddMsgProcs(GMsgLobby.cMsgNo, GMsgLobby.cEnterMap, GMsgLobby.Rec_EnterMap_Msg);
		GSocket.AddMsgProcs(GMsgLobby.cMsgNo, GMsgLobby.cPlayerIn, GMsgLobby.Rec_PlayerIn_Msg);
		GSocket.AddMsgProcs(GMsgLobby.cMsgNo, GMsgLobby.cPlayerOut, GMsgLobby.Rec_PlayerOut_Msg);
		GSocket.AddMsgProcs(GMsgLobby.cMsgNo, GMsgLobby.cPlayerMove, GMsgLobby.Rec_PlayerMove_Msg);
		GSocket.AddMsgProcs(GMsgLobby.cMsgNo, GMsgLobby.cStatusIcon, GMsgLobby.Rec_StatusIcon_Msg);
		GSocket.AddMsgProcs(GMsgLobby.cMsgNo, GMsgLobby.cChangeSoldier, GMsgLobby.Rec_ChangeSoldier_Msg);
		GSocket.AddMsgProcs(GMsgGuild.cMsgNo, GMsgGuild.cGuildBuild, GMsgGuild.Rec_GuildBuild_Msg);
		GSocket.AddMsgProcs(GMsgGuild.cMsgNo, GMsgGuild.cGuildData, GMsgGuild.Rec_GuildData_Msg);
		GSocket.AddMsgProcs(GMsgLobby.cMsgNo, GMsgLobby.cWeather, GMsgLobby.Rec_Weather_Msg);
	}

	private void LinkFail()
	{
		// The text lookups need TUITextManager, which Start loads first.
		TConnectManager.Self.Close();
		MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(cLinkFailTextID), TUITextManager.Self.GetUIText(100009));
	}

	IEnumerator Start()
	{
		// These run synchronously, before the first yield.
		GMachineSys.Init();
		GCheckVer.Init();
		GSundayPutTalk.Check();
		new GameObject("TFBConsole").AddComponent<TFBConsole>().InitSet();
		new GameObject("UniWebView").AddComponent<MWebViewConsole>();
		// Each yield on StartCoroutine waits for that loader to finish, so text, font, info box
		// and connection manager are ready in this order before the loading screen opens.
		yield return StartCoroutine(TUITextManager.Init());
		yield return StartCoroutine(TDynamicTextManager.Init());
		yield return StartCoroutine(MInfoBox.Init());
		yield return StartCoroutine(TConnectManager.Init());

		MLoadUI.Init();
		// A missing Resources prefab gives null through the as cast.
		MLoadUI.Self.SetFlower(Resources.Load("Loading/Flower") as GameObject);
		yield return StartCoroutine(MLoadUI.Self.ChangeLoadPic());
		LoadingIsOpen(true);
		yield return StartCoroutine(TFTPUIMgr.Init());
		// The update check finishes before any table loader starts.
		yield return StartCoroutine(TFTPUIMgr.Self.CheckUpdate());
		// All the Init arguments are evaluated left to right before StartLoad runs, and StartLoad
		// gets AllLoadFinish as its callback.
		yield return StartCoroutine(MLoadUI.Self.StartLoad(AllLoadFinish,
			TDataManger.Init(), TDefineParmMgr.Init(), TFileMonster.Init(), TFileSkill.Init(), TAwakeSkill.Init(), TArtMonsterPic.Init(), TEquip.Init(),
			TWeaponRefineData.Init(), TFileFormation.Init(), TFileMMos.Init(), TFileDMMon.Init(), TFaceTimeData.Init(), TFacceEmotionStrData.Init(),
			TPlayerStateAddData.Init(), TMonsterHistoryData.Init(), TFileWar.Init(), TFileYYWar.Init(), TFilePushWar.Init(),
			TFileMBonusTime.Init(), TFileBonus.Init(), TFileRoomFogInfo.Init(), TPlotTalk.Init(), TMovie.Init(),
			TFileSever.Init(), TFileWeb.Init()));
	}

	private void AllLoadFinish()
	{
		LoadingIsOpen(false);
		// The login is started, not awaited, after the loading screen closes.
		StartCoroutine(TLoginManager.Init());
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game once, as the player does: the root object with MGameSys, then frames until the login screens
/// is up. The loading bar's value is kept for every frame of the load.
/// </summary>
public class GameFixture
{
	public readonly List<float> mBarValues = new List<float>();
	public readonly string mDataPath = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));

	public GameFixture()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", mDataPath);
		// No download server answers the shared boot, whatever runs on this machine: the start goes on as it is.
		CSystem.sUpdateURL = "http://127.0.0.1:1/";
		new GameObject("GameSys").AddComponent<MGameSys>();
		for (int i = 0; i < 3000 && (TServerManager.Self == null || TServerManager.Self.mUI == null); i++)
		{
			PlayerLoop.Step();
			GameObject aBar = GameObject.Find("UIRoot/Camera/Anchor/FirstLoad/Bar");
			if (aBar != null) mBarValues.Add(aBar.GetComponent<UISlider>().sliderValue);
		}
		PlayerLoop.Run(1f);
	}

	public const string cAnchor = "UIRoot/Camera/Anchor/";

	/// <summary>
	/// The text of the message box once it is up; the box is then closed.
	/// </summary>
	public static string Message()
	{
		Assert.True(RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
		string aText = GameObject.Find(cAnchor + "SystemFrame/Content").GetComponent<TextMesh>().text;
		Tap(GameObject.Find(cAnchor + "SystemFrame/OkBtn"));
		return aText;
	}

	public static string Text(int iID) { return TUITextManager.Self.GetUIText(iID); }

	/// <summary>
	/// Runs frames until the condition holds or the time given (ten seconds of real time) passes.
	/// </summary>
	public static bool RunUntil(Func<bool> iDone, int iMilliseconds = 10000)
	{
		for (var aClock = System.Diagnostics.Stopwatch.StartNew(); aClock.ElapsedMilliseconds < iMilliseconds; System.Threading.Thread.Sleep(2))
		{
			PlayerLoop.Step();
			if (iDone()) return true;
		}
		return false;
	}

	/// <summary>
	/// What play earns, given to the server's player before he logs in (diamonds, soldiers, silver, levels).
	/// </summary>
	public delegate void TGive(ref TBaseType ioPlayer);

	/// <summary>
	/// Logs the account "1u" in from the server list of iServer, as the player does. An account with no player
	/// yet makes one through the creation screens first (a name, the lord Liu Bei), goes back to the title, and the
	/// server's player is then given iGive. The login closes the welcome page and, on the first login of a day, the daily
	/// award; a later login (after a battle, say) reads what play has changed.
	/// </summary>
	public static void EnterLobby(Server.GameServer iServer, TGive iGive = null)
	{
		if (TLoginManager.Self == null) BackToLogin();
		CSystem.sGamePort = iServer.mPort;
		GSocket.Disconnect();
		TFileWeb.Self.mDataAy[13].EN = "http://127.0.0.1:" + iServer.mWebPort + "/bulletin";
		GMsgLogin.SetAccountPassword("1u", "u1");
		bool aNew;
		lock (iServer.mPlayers) aNew = !iServer.mPlayers.ContainsKey("1u");
		if (aNew) CreatePlayer();
		if (iGive != null)
			lock (iServer.mPlayers)
			{
				TBaseType aPlayer = iServer.mPlayers["1u"];
				iGive(ref aPlayer);
				iServer.mPlayers["1u"] = aPlayer;
			}
		TLoginManager.Self.mUI.LoginToSeverSelect();
		Tap(GameObject.Find(cAnchor + "ServerSelect/Sever0"));
		CloseWelcome();
	}

	/// <summary>
	/// Closes the welcome page once it is in place, then the daily award when the login gave one.
	/// </summary>
	static void CloseWelcome()
	{
		UniWebView aPage = GameObject.Find("UniWebView").GetComponent<UniWebView>();
		Assert.True(RunUntil(() => TWelcomeManager.Self != null && TWelcomeManager.Self.mUI != null && TWelcomeManager.Self.mUI.transform.parent != null && !MWelcomeUI.mIsWelcomeFinish && aPage.visible));
		Tap(GameObject.Find(cAnchor + "Welcome/OkBtn"));
		if (GManData.mLogitAward == 0) return;
		Assert.True(RunUntil(() => GameObject.Find(cAnchor + "DayAward") != null));
		Tap(GameObject.Find(cAnchor + "DayAward/OkBtn"));
		Assert.True(RunUntil(() => TLoginAwardManager.Self == null));
	}

	/// <summary>
	/// From the server list through the creation screens to the lobby, then back to the title.
	/// </summary>
	static void CreatePlayer()
	{
		TLoginManager.Self.mUI.LoginToSeverSelect();
		Tap(GameObject.Find(cAnchor + "ServerSelect/Sever0"));
		Assert.True(RunUntil(() => TCreatPlayerManager.Self != null && TCreatPlayerManager.Self.mSortInfoUI != null && TCreatPlayerManager.Self.mPlayerNameUI.gameObject.activeSelf));
		TCreatPlayerManager.Self.mPlayerNameUI.mInPutName.text = "Hero";
		Tap(GameObject.Find(cAnchor + "PlayerName/OkBtn"));
		Assert.True(RunUntil(() => TCreatPlayerManager.Self.mSelectBtnUI.bCreatePlayer));
		Input.Touch(GameObject.Find("GameSys/LoginMap/Npc9"));
		PlayerLoop.Run(3f);
		Tap(GameObject.Find(cAnchor + "SortInfo/OkBtn"));
		if (MInfoBox.Self.gameObject.activeSelf) Tap(GameObject.Find(cAnchor + "SystemFrame/CancelBtn"));
		Assert.True(RunUntil(() => MMapChanSys.Self.mScene == EScene.Lobby));
		// The bulletins of an earlier login come again over the new player's lobby: closed as the player does.
		if (MWelcomeUI.mSystemBulletinAy != null) CloseWelcome();
		GSocket.Disconnect();
		BackToLogin();
	}

	/// <summary>
	/// From the lobby back to the login title, as at the start.
	/// </summary>
	public static void BackToLogin()
	{
		MGameSys.Self.StartCoroutine(TMainUIManger.Free());
		MGameSys.Self.StartCoroutine(TWelcomeManager.Free());
		MGameSys.Self.StartCoroutine(TNoviceTeachManager.Free());
		MGameSys.Self.StartCoroutine(TLoginManager.Init());
		MMapChanSys.Self.mScene = EScene.Login;
		Assert.True(RunUntil(() => TServerManager.Self != null && TServerManager.Self.mUI != null));
		PlayerLoop.Run(1f);
	}

	/// <summary>
	/// Presses and clicks the object as NGUI's camera does, then runs a frame.
	/// </summary>
	public static void Tap(GameObject iObj)
	{
		iObj.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		iObj.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		iObj.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		PlayerLoop.Step();
	}
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}

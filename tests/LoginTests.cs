/*
 * Drives the login screens against a local GameServer: making and binding an account, signing in,
 * resetting an account, Facebook binding, and picking a server that leads into the lobby. Reset
 * runs first and repoints the client's account URLs and game port at this server. It also drops
 * the socket and saved accounts and hides every login sub-screen, so each step starts from the
 * title. OwnAccount then walks Switch, New or Old, and the own-account frame, and submits the
 * typed account and password. Results are read from the server list, GIDMgr's current user and the
 * message box.
 */
using Server;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class LoginTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";

	public LoginTests(GameFixture iGame) { }

	/// <summary>
	/// Points the client at the server's web service and game port, forgets the saved accounts and puts the
	/// login title back.
	/// </summary>
	static void Reset(GameServer iServer)
	{
		// The three account routes all hang off the server's web port, while sGamePort is the
		// separate socket port.
		string aWeb = "http://127.0.0.1:" + iServer.mWebPort;
		CSystem.AcountSignUpURL = aWeb + "/signup";
		CSystem.AcountSigninURL = aWeb + "/signin";
		CSystem.AcountResetURL = aWeb + "/reset";
		CSystem.sGamePort = iServer.mPort;
		GSocket.Disconnect();
		GIDMgr.ResetAocunt();
		// Every login sub-screen is hidden before ReturnTitle, so a screen left open by an earlier
		// step cannot cover the title.
		foreach (MBaseUI aUI in new MBaseUI[] { TIDSelectManager.Self.mUI, TIDBindMgr.Self.mUI, TIDSetManager.Self.mUI, TIDInputManager.Self.mUI, TServerManager.Self.mUI })
			aUI.UnShow();
		TLoginManager.Self.mUI.ReturnTitle(null, null);
	}

	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(cAnchor + iPath)); }

	/// <summary>
	/// The UIInput text is set directly, with no key events, so any typing handlers do not run.
	/// </summary>
	static void Type(string iPath, string iText) { GameObject.Find(cAnchor + iPath).GetComponent<UIInput>().text = iText; }

	/// <summary>
	/// GameObject.Find does not return inactive objects, so the null check also covers hidden ones.
	/// </summary>
	static bool Shown(string iPath) { GameObject aObj = GameObject.Find(cAnchor + iPath); return aObj != null && aObj.activeInHierarchy; }

	/// <summary>
	/// Title, Switch account, New or Old, then the game's own account with the account and password typed.
	/// </summary>
	static void OwnAccount(string iNewOrOld, string iScreen, string iAcount, string iPassword)
	{
		Tap("LoginMenu/SwitchBtn");
		Tap("IDSelect/" + iNewOrOld);
		// Frame_1 is the game's own account, and Frame_2 is the Facebook path tried in the last
		// test.
		Tap("IDBind_2/Frame_1");
		Type(iScreen + "/Acount", iAcount);
		Type(iScreen + "/Password", iPassword);
		Tap(iScreen + "/OkBtn");
	}

	[Fact]
	public void NewAccountIsBoundSavedAndLeadsToTheServerList()
	{
		using (var aServer = new GameServer())
		{
			Reset(aServer);
			OwnAccount("NewBtn", "IDSet", "alice", "secret");

			Assert.True(Shown("ServerSelect/Sever0"));
			// After a successful bind, the account becomes the current user and the title's UserID
			// label shows it.
			Assert.Equal("alice", GIDMgr.NowUserID());
			Assert.Equal("alice", GameObject.Find(cAnchor + "LoginMenu/UserID").GetComponent<TextMesh>().text);
			Assert.Null(GameObject.Find(cAnchor + "Connecting"));

			Reset(aServer);
			// Binding an account name that already exists is refused with 200505.
			OwnAccount("NewBtn", "IDSet", "alice", "other");
			Assert.Equal(Text(200505), Message());
			// An empty account name is refused with a different message, 200506, and the server
			// list stays closed.
			Type("IDSet/Acount", "");
			Tap("IDSet/OkBtn");
			Assert.Equal(Text(200506), Message());
			Assert.False(Shown("ServerSelect"));
		}
	}

	[Fact]
	public void ServerListOfTheLanguageLogsInOverTheSocketAndAPlayerEntersTheLobby()
	{
		using (var aServer = new GameServer())
		{
			// The first account of this server (user u1, game account 1u) has made its player, last in yesterday.
			GameFixture.EnterLobby(aServer);
			GSocket.Disconnect();
			GameFixture.BackToLogin();
			TBaseType aPlayer;
			lock (aServer.mPlayers)
			{
				aPlayer = aServer.mPlayers["1u"];
				aPlayer.KeepData.LoginTime = System.DateTime.Now.AddDays(-1);
				// The changed record is written back into the dictionary while still under the
				// lock.
				aServer.mPlayers["1u"] = aPlayer;
			}
			Reset(aServer);
			OwnAccount("NewBtn", "IDSet", "carol", "pw");

			// Only one server entry is listed for the language, and it carries the Text(440001)
			// label.
			Assert.Equal(Text(440001), GameObject.Find(cAnchor + "ServerSelect/Sever0/Word").GetComponent<TextMesh>().text);
			Assert.Equal(1, TServerManager.Self.mUI.transform.childCount);
			Tap("ServerSelect/Sever0");

			// The lobby is reached only when the player read back over the socket has the stored
			// ManID. By then the login manager has been freed.
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.ManID == aPlayer.ManID && MMapChanSys.Self.mScene == EScene.Lobby));
			Assert.Null(TLoginManager.Self);

			UniWebView aPage = GameObject.Find("UniWebView").GetComponent<UniWebView>();
			// The welcome page must show exactly the text the server's /bulletin handler returns
			// for a null request.
			Assert.True(GameFixture.RunUntil(() => Shown("Welcome/OkBtn") && aPage.visible && aPage.text == aServer.mPages["/bulletin"](null)));
			Tap("Welcome/OkBtn");
			Assert.False(aPage.visible);
			Assert.True(GameFixture.RunUntil(() => Shown("DayAward")));
			// The award text is Text(200210) followed by the number 2.
			Assert.Equal(Text(200210) + 2, GameObject.Find(cAnchor + "DayAward/Word").GetComponent<TextMesh>().text);
			// The login ends once the award is closed.
			Assert.False(MWelcomeUI.mIsWelcomeFinish);
			Tap("DayAward/OkBtn");
			// The award manager is freed and the welcome flag is set only after the award's OkBtn
			// is tapped.
			Assert.True(GameFixture.RunUntil(() => TLoginAwardManager.Self == null && MWelcomeUI.mIsWelcomeFinish));
			GSocket.Disconnect();
			GameFixture.BackToLogin();
		}
	}

	[Fact]
	public void SignInTellsAWrongPasswordFromAnUnknownAccountAndStartUsesTheSavedOne()
	{
		using (var aServer = new GameServer())
		{
			Reset(aServer);
			OwnAccount("NewBtn", "IDSet", "dave", "pw1");
			Reset(aServer);

			OwnAccount("OldBtn", "IDInput", "dave", "wrong");
			// A wrong password (200507) and an unknown account (200527) give different messages.
			// The correct pair then closes IDInput and opens the server list.
			Assert.Equal(Text(200507), Message());
			Type("IDInput/Acount", "nobody");
			Tap("IDInput/OkBtn");
			Assert.Equal(Text(200527), Message());
			Type("IDInput/Acount", "dave");
			Type("IDInput/Password", "pw1");
			Tap("IDInput/OkBtn");
			Assert.True(Shown("ServerSelect/Sever0"));
			Assert.False(Shown("IDInput"));

			// The server list is hidden by hand, so Start has to open it again using the saved
			// account alone.
			TServerManager.Self.mUI.UnShow();
			Tap("LoginMenu/StartBtn");
			Assert.True(Shown("ServerSelect/Sever0"));
			// Switch leaves the server list for the saved accounts.
			Tap("LoginMenu/SwitchBtn");
			Assert.True(Shown("IDSelect/NewBtn"));
			Assert.False(Shown("ServerSelect"));
		}
	}

	[Fact]
	public void ResetQueryLetsThisDeviceBindAgainAndUnbindsAnotherDevicesAccount()
	{
		using (var aServer = new GameServer())
		{
			Reset(aServer);
			OwnAccount("NewBtn", "IDSet", "erin", "pw");
			Reset(aServer);
			OwnAccount("OldBtn", "IDInput", "erin", "");
			// Message() here only dismisses the refusal for the empty password before ResetBtn is
			// tapped.
			Message();
			Tap("IDInput/ResetBtn");
			// A reset on the device that owns the account shows 10303 and reopens IDSet. Binding
			// there with a new password works.
			Assert.Equal(Text(10303), Message());
			Assert.True(Shown("IDSet"));
			Type("IDSet/Acount", "erin");
			Type("IDSet/Password", "pw2");
			Tap("IDSet/OkBtn");
			Assert.True(Shown("ServerSelect/Sever0"));
			Assert.Equal("erin", GIDMgr.NowUserID());

			// This signs up an account as another device, sending straight to the web service. The
			// CheckSum is the MD5 of three parts of the timestamp interleaved with the device,
			// account and encrypted password. Substring(5,3) is the second month digit and the
			// day, Substring(8,4) is the hour and minute, and Substring(0,6) is the year and
			// month. The "1|" prefix marks a successful sign-up.
			string aTs = System.DateTime.Now.ToString("yyyyMMddHHmmss");
			string aAp = GSecurity.Encrypt("pw");
			string aAs = "frank_" + MIDSetUI.cSelfKind;
			string aQuery = "?av=otherdevice&ap=" + aAp + "&as=" + aAs + "&os=android&CheckSum="
				+ (aTs.Substring(5, 3) + "otherdevice" + aTs.Substring(8, 4) + aAs + aAp + aTs.Substring(0, 6)).ToMD5() + "&ts=" + aTs;
			Assert.StartsWith("1|", new WWW(CSystem.AcountSignUpURL + aQuery).text);
			Reset(aServer);
			OwnAccount("OldBtn", "IDInput", "frank", "");
			Message();
			Tap("IDInput/ResetBtn");
			// Resetting an account bound to another device first asks for confirmation in the info
			// box. After OK, the same 10303 message follows, and a reset query from this device is
			// answered "0".
			Assert.True(MInfoBox.Self.gameObject.activeSelf);
			Tap("SystemFrame/OkBtn");
			Assert.Equal(Text(10303), Message());
			Assert.Equal("0", new WWW(CSystem.AcountResetURL + ResetQuery("frank")).text);
			Assert.Null(GameObject.Find(cAnchor + "Connecting"));
		}
	}

	static string ResetQuery(string iAcount)
	{
		string aTs = System.DateTime.Now.ToString("yyyyMMddHHmmss");
		return "?rc=1&av=" + CSystem.cDeviceUniqueIdentifier + "&as=" + iAcount + "&ts=" + aTs + "&checkSum="
			+ (CSystem.cDeviceUniqueIdentifier + aTs.Substring(3, 8) + iAcount + aTs.Substring(5, 8)).ToMD5();
	}

	[Fact]
	public void FacebookBindsThroughTheStandInAndACancelLeavesNoOverlay()
	{
		using (var aServer = new GameServer())
		{
			Reset(aServer);
			// FB.sTestAccount decides which account the Facebook login answers with; the Frame_2
			// bind then makes it the current user.
			FB.sTestAccount = "fb100";
			Tap("LoginMenu/SwitchBtn");
			Tap("IDSelect/NewBtn");
			Tap("IDBind_2/Frame_2");
			Assert.True(GameFixture.RunUntil(() => Shown("ServerSelect/Sever0")));
			Assert.Equal("fb100", GIDMgr.NowUserID());

			TServerManager.Self.mUI.UnShow();
			PlayerLoop.Run(3f);
			// With no Facebook account set, Start must fail quietly: no Connecting overlay and no
			// server list.
			FB.sTestAccount = null;
			Tap("LoginMenu/StartBtn");
			PlayerLoop.Step();
			Assert.Null(GameObject.Find(cAnchor + "Connecting"));
			Assert.False(Shown("ServerSelect"));
		}
	}
}

/*
 * Runs a new player's creation end to end against a local GameServer: login to the server select,
 * a dropped connection before naming, name and invite-code checks, choosing a lord by touch and
 * entering the lobby. Text and Message come from GameFixture through the static using. The test
 * ends with BackToLogin and a disconnect, so the shared game is back at the login screen for the
 * tests that follow.
 */
using System.IO;
using Server;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class CreationTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";

	public CreationTests(GameFixture iGame) { }

	/// <summary>
	/// Paths are relative to the UI anchor, e.g. "PlayerName/OkBtn".
	/// </summary>
	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(cAnchor + iPath)); }

	/// <summary>
	/// A touch on the lord, as the player's touch command makes it.
	/// </summary>
	static void Touch(string iLord)
	{
		Input.Touch(GameObject.Find("GameSys/LoginMap/" + iLord));
		PlayerLoop.Step();
	}

	[Fact]
	public void NewPlayerNamesChoosesALordAndEntersTheLobby()
	{
		using (var aServer = new GameServer())
		{
			// Points the client at this server's port; the disconnect drops any earlier connection
			// so the next login reaches this server.
			CSystem.sGamePort = aServer.mPort;
			GSocket.Disconnect();
			GMsgLogin.SetAccountPassword("1u", "u1");
			// The test expects the rejected name "Player99" and the accepted invite code for ID 99
			// to refer to this pre-made player.
			lock (aServer.mPlayers) aServer.mPlayers["taken"] = Messages.NewPlayer(99);
			TLoginManager.Self.mUI.LoginToSeverSelect();
			Tap("ServerSelect/Sever0");
			Assert.True(GameFixture.RunUntil(() => TCreatPlayerManager.Self != null && TCreatPlayerManager.Self.mSortInfoUI != null && TCreatPlayerManager.Self.mPlayerNameUI.gameObject.activeSelf));
			MPlayerNameUI aName = TCreatPlayerManager.Self.mPlayerNameUI;
			// A connection closed before the lord is named makes no player: the next login is again answered "new player".
			GSocket.Disconnect();
			Assert.True(GameFixture.RunUntil(() => !aServer.Online("1u")));
			GMsgLogin.Send_Login_Msg();
			Assert.True(GameFixture.RunUntil(() => GameObject.Find(cAnchor + "Connecting") == null));
			lock (aServer.mPlayers) Assert.False(aServer.mPlayers.ContainsKey("1u"));

			// A one-letter name is refused without waiting on the server: the message is read
			// right after the tap.
			aName.mInPutName.text = "Z";
			Tap("PlayerName/OkBtn");
			Assert.Equal(Text(23), Message());
			aName.mInPutName.text = "Player99";
			Tap("PlayerName/OkBtn");
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(Text(200199), Message());

			aName.mInPutName.text = "Zhao";
			// The invite-code field is expected to be shown beside the name.
			Assert.True(aName.mInPutCode.gameObject.activeInHierarchy);
			Assert.Equal("Invite code:", GameObject.Find(cAnchor + "PlayerName/Word_Title_2").GetComponent<TextMesh>().text);
			aName.mInPutCode.text = "WRONG";
			Tap("PlayerName/OkBtn");
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(Text(200200), Message());
			// A refused code empties the field, so the player must type it again.
			Assert.Equal(string.Empty, aName.mInPutCode.text);
			aName.mInPutCode.text = GManData.IDtoEntertainCode(99);
			Tap("PlayerName/OkBtn");
			Assert.True(GameFixture.RunUntil(() => TCreatPlayerManager.Self.mSelectBtnUI.bCreatePlayer));

			Touch("Npc1");
			PlayerLoop.Run(3f);
			// Touching a lord and waiting 3 s opens its info panel, whose name label holds that
			// lord's UI text.
			Assert.Equal(Text(12), GameObject.Find(cAnchor + "SortInfo/Word_Name").GetComponent<UILabel>().text);
			Tap("SortInfo/CancelBtn");
			Assert.True(TCreatPlayerManager.Self.mSelectBtnUI.gameObject.activeSelf);
			Touch("Npc9");
			PlayerLoop.Run(3f);
			Assert.Equal(Text(13), GameObject.Find(cAnchor + "SortInfo/Word_Name").GetComponent<UILabel>().text);

			float aGameTime = Time.realtimeSinceStartup;
			System.DateTime aNow = System.DateTime.Now;
			Tap("SortInfo/OkBtn");
			// If a confirmation box comes up after OK, its cancel button is tapped so the lobby
			// can be entered.
			if (MInfoBox.Self.gameObject.activeSelf) Tap("SystemFrame/CancelBtn");
			Assert.True(GameFixture.RunUntil(() => MMapChanSys.Self.mScene == EScene.Lobby));
			// The server's clock came with the new player and runs on with the game.
			Assert.InRange(GManData.mSeverTime.DotNETDateTime, aNow.AddSeconds(-1), System.DateTime.Now.AddSeconds(Time.realtimeSinceStartup - aGameTime + 1));
			Assert.Equal("Zhao", (string)GManData.mPlayer.Name);
			Assert.Equal("Zhao", (string)aServer.mPlayers["1u"].Name);
			Assert.Null(TLoginManager.Self);
			GSocket.Disconnect();

			// Returns the shared game to the login screen for later tests.
			GameFixture.BackToLogin();
		}
	}
}

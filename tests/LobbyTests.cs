using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class LobbyTests
{
	public LobbyTests(GameFixture iGame) { }

	const string cMenu = "UIRoot/Camera/Anchor/MainMenu/", cBoss = "UIRoot/Camera/Anchor/BossAttack/";

	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(iPath)); }

	/// <summary>
	/// The new player "Hero" (his lord, Liu Bei, leads his teams) enters the lobby; he has played for soldier 1002
	/// and, through the soldier menu's team screen, made his PVP attack team of his lord and 1002.
	/// </summary>
	static void EnterWithPVPTeam(GameServer iServer)
	{
		GameFixture.EnterLobby(iServer, (ref TBaseType ioPlayer) => ioPlayer.ItemAy = new[] { ioPlayer.ItemAy[0], new TSaveItem(true) { ID = 1002 } });
		Tap(cMenu + "SoldierBtn");
		Tap(cMenu + "SoldierMenu/PVPTeamBuildBtn");
		Assert.True(GameFixture.RunUntil(() => GameObject.Find(cMenu + "RightBtn") != null));
		Tap(cMenu + "RightBtn");
		MSoldierListUI aList = TSoldierListManager.Self.mUI;
		Assert.True(GameFixture.RunUntil(() => aList.gameObject.activeSelf));
		GameFixture.Tap(aList.FindChild("Content/Soldier0").gameObject);
		GameFixture.Tap(aList.FindChild("Content/Soldier1").gameObject);
		GameFixture.Tap(aList.FindChild("TeamOkBtn").gameObject);
		Assert.True(GameFixture.RunUntil(() => GameObject.Find(cMenu + "BackBtn") != null));
		Tap(cMenu + "BackBtn");
		Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.PvPTeam[1] == 2));
		Tap(cMenu + "BackBtn");
		Assert.True(GameFixture.RunUntil(() => GameObject.Find(cMenu + "SoldierBtn") != null));
	}

	/// <summary>
	/// Another game client: it logs in as iAccount and shows the normal lobby map.
	/// </summary>
	static TcpClient Visitor(GameServer iServer, string iAccount)
	{
		var aClient = new TcpClient("127.0.0.1", iServer.mPort);
		NetworkStream aStream = aClient.GetStream();
		byte[] aAccount = Encoding.UTF8.GetBytes(iAccount), aPassword = Encoding.UTF8.GetBytes(iAccount.Reverse());
		aStream.Write(GameServer.Frame(GMsgLogin.cMsgNo, GMsgLogin.cLogin, new TReply().Word((ushort)aAccount.Length).Bytes(aAccount).Word((ushort)aPassword.Length).Bytes(aPassword).ToArray()));
		aStream.Write(GameServer.Frame(GMsgLobby.cMsgNo, GMsgLobby.cEnterMap, new[] { (byte)eMap.Normal }));
		var aReader = new BinaryReader(aStream);
		for (int i = 0; i < 2; i++)
			aReader.ReadBytes(BitConverter.ToUInt16(aReader.ReadBytes(6), 2) - 6);
		return aClient;
	}

	/// <summary>
	/// Back to the login title.
	/// </summary>
	static void LeaveLobby()
	{
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}

	static GameObject Npc(int iID) { return GameObject.Find("MNpcManager/Npc" + iID); }

	static string Name(GameObject iNpc) { return iNpc.GetComponent<TextMesh>("Name").text; }

	// The names over the lobby's people on lord iID's model, in the order they were built.
	static string[] Names(int iID)
	{
		var aNames = new System.Collections.Generic.List<string>();
		foreach (Transform aChild in MNpcManager.Self.transform)
			if (aChild.name == "Npc" + iID) aNames.Add(Name(aChild.gameObject));
		return aNames.ToArray();
	}

	// The world boss screen's HP.
	static string HP() { return GameObject.Find(cBoss + "Word_HP").GetComponent<TextMesh>().text; }

	[Fact]
	public void LobbyShowsTheNewPlayersLeaderThenAnotherPlayerASecondLaterAndDropsHimWhenHeLeaves()
	{
		using (var aServer = new GameServer())
		{
			lock (aServer.mPlayers) aServer.mPlayers["2u"] = Messages.NewPlayer(8);
			using (TcpClient aVisitor = Visitor(aServer, "2u"))
			{
				GameFixture.EnterLobby(aServer);
				// Both lead with Liu Bei; the new player's fight team is his lord alone.
				Assert.Equal(new[] { "Hero" }, Names(9));
				PlayerLoop.Run(1.5f);
				Assert.Equal(new[] { "Hero", "Player8" }, Names(9));
				Assert.Empty(MNpcManager.Self.mNpcList);
				// One who comes and goes before his turn in the queue is not built.
				lock (aServer.mPlayers) aServer.mPlayers["3u"] = Messages.NewPlayer(7);
				using (Visitor(aServer, "3u"))
					Assert.True(GameFixture.RunUntil(() => GPlayersData.mPlayerAy.Exists(x => x.MainID == 7)));
				Assert.True(GameFixture.RunUntil(() => !GPlayersData.mPlayerAy.Exists(x => x.MainID == 7)));
				PlayerLoop.Run(2f);
				Assert.Equal(new[] { "Hero", "Player8" }, Names(9));
			}
			Assert.True(GameFixture.RunUntil(() => Names(9).Length == 1));
			Assert.Equal("Hero", Names(9)[0]);
			LeaveLobby();
		}
	}

	[Fact]
	public void MapChangeRebuildsTheRolesOfTheCastle()
	{
		using (var aServer = new GameServer())
		{
			EnterWithPVPTeam(aServer);

			// The PVP screen's castle line reset shows the castle map: the siege lord of his first siege map, his PVP
			// leader at its gate, then its back row one a second.
			Tap(cMenu + "PVPBtn");
			Assert.True(GameFixture.RunUntil(() => TPVPManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TPVPManager.Self.mUI));
			GameFixture.Tap(TPVPManager.Self.mUI.FindChild("ResetBtn").gameObject);
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Tap("UIRoot/Camera/Anchor/SystemFrame/OkBtn");
			Assert.True(GameFixture.RunUntil(() => MLobbyMap.sNowMapState == eMap.Castle && !GMsgLobby.sWaitPlayers && MNpcManager.Self.mNpcList.Count == 2));
			Assert.Equal(new[] { 1004, 9 }, MNpcManager.Self.mNpcList.ConvertAll(x => x.mNPCID));
			Assert.Equal(new Vector3(2, 2, 2), Npc(1004).transform.localScale);
			PlayerLoop.Run(1.5f);
			Assert.Equal(new[] { 1004, 9, 1002 }, MNpcManager.Self.mNpcList.ConvertAll(x => x.mNPCID));
			MGameSys.DoStartCoroutine(TPVPTeamBuildManager.Free());
			MGameSys.DoStartCoroutine(TSoldierListManager.Free());
			MGameSys.DoStartCoroutine(TPVPManager.Free());
			LeaveLobby();
		}
	}

	[Fact]
	public void TheWorldBossFromTheMenuLosesHPToEachAttackTheCoolDownBoughtThenBackIsTheNormalMap()
	{
		using (var aServer = new GameServer())
		{
			GameFixture.EnterLobby(aServer, (ref TBaseType p) => p.KeepData.Diamond = 10);
			Tap(cMenu + "BossBtn");
			Assert.True(GameFixture.RunUntil(() => TBossManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TBossManager.Self.mUI));
			// The server's boss, fifteen times as large, its HP, and the player's PVP leader (his lord).
			Assert.Equal(eMap.Boss, MLobbyMap.sNowMapState);
			Assert.Equal(1004, MNpcManager.Self.mBossAvatar.mNPCID);
			Assert.Equal(new Vector3(15, 15, 15), MNpcManager.Self.mBossAvatar.transform.localScale);
			Assert.Equal("Hero", Name(Npc(9)));
			Assert.Null(GameObject.Find(cMenu + "WarBtn"));
			Assert.Equal("100000", HP());
			// The lord alone hits 1000; the overlay closes with the answer.
			Tap(cBoss + "FightBtn");
			Assert.True(GameFixture.RunUntil(() => HP() == "99000" && GameObject.Find("UIRoot/Camera/Anchor/Connecting") == null));
			// In the cool-down the attack is bought (5 diamonds), then sent.
			Tap(cBoss + "FightBtn");
			Tap("UIRoot/Camera/Anchor/SystemFrame/OkBtn");
			Assert.True(GameFixture.RunUntil(() => HP() == "98000" && GameObject.Find("UIRoot/Camera/Anchor/Connecting") == null));
			Assert.Equal(5u, GManData.mPlayer.KeepData.Diamond);
			// Another player's hit shows on the screen.
			lock (aServer.mPlayers) aServer.mPlayers["2u"] = Messages.NewPlayer(8);
			using (TcpClient aVisitor = Visitor(aServer, "2u"))
			{
				aVisitor.GetStream().Write(GameServer.Frame(GMsgPVP.cMsgNo, GMsgPVP.cWorldBoss, new byte[] { 1 }));
				Assert.True(GameFixture.RunUntil(() => HP() == "97000"));
			}
			// Back: the normal map with the leader, the menu again.
			Tap(cMenu + "BackBtn");
			Assert.True(GameFixture.RunUntil(() => MLobbyMap.sNowMapState == eMap.Normal && Npc(9)?.transform.Find("Name") != null && MNpcManager.Self.mBossAvatar == null));
			Assert.Equal("Hero", Name(Npc(9)));
			Assert.NotNull(GameObject.Find(cMenu + "BossBtn"));
			Assert.Null(GameObject.Find(cBoss + "Word_HP"));
			MGameSys.DoStartCoroutine(TBossManager.Free());
			LeaveLobby();
		}
	}
}

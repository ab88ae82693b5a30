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

	/// <summary>
	/// A player whose soldiers (ItemAy) make up his fight team and his PVP team, in that order, on the siege
	/// map 40001.
	/// </summary>
	static TBaseType Lord(uint iManID, params ushort[] iSoldiers)
	{
		TBaseType aPlayer = Messages.NewPlayer(iManID);
		aPlayer.ItemAy = new TSaveItem[iSoldiers.Length];
		ushort[] aTeam = new ushort[5];
		for (int i = 0; i < iSoldiers.Length; i++)
		{
			aPlayer.ItemAy[i] = new TSaveItem(true) { ID = iSoldiers[i] };
			aTeam[i] = (ushort)(i + 1);
		}
		aPlayer.TeamDataAy = new[] { new TTeamDataType2(aTeam) };
		aPlayer.PvPTeam = aTeam;
		aPlayer.NPID = 40001;
		return aPlayer;
	}

	/// <summary>
	/// Logs "1u" in on the server and runs until the lobby is entered.
	/// </summary>
	static void EnterLobby(GameServer iServer)
	{
		GameFixture.EnterLobby(iServer);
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

	static void ChangeMap(eMap iMap)
	{
		bool aDone = false;
		MGameSys.DoStartCoroutine(Then(MLobbyMap.Self.ChangeMap(iMap), () => aDone = true));
		Assert.True(GameFixture.RunUntil(() => aDone));
	}

	static IEnumerator Then(IEnumerator iRoutine, Action iDone)
	{
		yield return iRoutine;
		iDone();
	}

	[Fact]
	public void LobbyShowsTheLeaderThenOneRoleASecondAndDropsAPlayerWhoLeaves()
	{
		using (var aServer = new GameServer())
		{
			lock (aServer.mPlayers)
			{
				aServer.mPlayers["1u"] = Lord(7, 1001, 1002);
				aServer.mPlayers["2u"] = Lord(8, 1003);
			}
			using (TcpClient aVisitor = Visitor(aServer, "2u"))
			{
				EnterLobby(aServer);
				Assert.Equal("Player7", Name(Npc(1001)));
				Assert.Null(Npc(1002));
				PlayerLoop.Run(1.5f);
				Assert.Equal(TUITextManager.Self.GetUIText(401002), Name(Npc(1002)));
				Assert.Null(Npc(1003));
				PlayerLoop.Run(1.5f);
				Assert.Equal("Player8", Name(Npc(1003)));
			}
			Assert.True(GameFixture.RunUntil(() => Npc(1003) == null));
			Assert.NotNull(Npc(1001));
			LeaveLobby();
		}
	}

	[Fact]
	public void MapChangeRebuildsTheRolesOfCastleBossAndGuild()
	{
		using (var aServer = new GameServer())
		{
			lock (aServer.mPlayers) aServer.mPlayers["1u"] = Lord(7, 1001, 1002);
			EnterLobby(aServer);
			MBossUI.mBossID = 9001;
			GManData.GuildData.Member = new[] { new TMemberType { mManID = 9, mName = "Guildmate", mOnline = 1, mMData = new TFMonsterData { ID = 1003, EDataAy = new TFMonsterEquipData[3] } } };

			// The siege lord of the map, the player's PVP leader at its gate, then its back row one a second.
			ChangeMap(eMap.Castle);
			Assert.Equal(new[] { 1004, 1001 }, MNpcManager.Self.mNpcList.ConvertAll(x => x.mNPCID));
			Assert.Equal(new Vector3(2, 2, 2), Npc(1004).transform.localScale);
			PlayerLoop.Run(1.5f);
			Assert.Equal(new[] { 1004, 1001, 1002 }, MNpcManager.Self.mNpcList.ConvertAll(x => x.mNPCID));

			// The world boss, fifteen times as large, and the player's PVP leader.
			ChangeMap(eMap.Boss);
			Assert.Equal(9001, MNpcManager.Self.mBossAvatar.mNPCID);
			Assert.Equal(new Vector3(15, 15, 15), MNpcManager.Self.mBossAvatar.transform.localScale);
			Assert.Equal("Player7", Name(Npc(1001)));
			Assert.True(TBossManager.Self.mUI.gameObject.activeSelf);

			// The player's leader, then the guild's online member.
			ChangeMap(eMap.Guild);
			Assert.Empty(MNpcManager.Self.mNpcList);
			Assert.Null(MNpcManager.Self.mBossAvatar);
			Assert.Null(Npc(1003));
			PlayerLoop.Run(1.5f);
			Assert.Equal("Guildmate", Name(Npc(1003)));

			GManData.GuildData = default(TGangDataType);
			MGameSys.DoStartCoroutine(TBossManager.Free());
			MGameSys.DoStartCoroutine(TGuildMainManager.Free());
			LeaveLobby();
		}
	}
}

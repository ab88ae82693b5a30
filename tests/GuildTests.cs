using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class GuildTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";
	const string cContribute = "BuildingDetail/Frame/Frame/Frame_2", cUpgrade = "BuildingDetail/Frame/Frame/Frame_1";

	public GuildTests(GameFixture iGame) { }

	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(cAnchor + iPath)); }

	static string Text(string iPath) { return GameObject.Find(cAnchor + iPath).GetComponent<TextMesh>().text; }

	static string UIText(int iID) { return TUITextManager.Self.GetUIText(iID); }

	// The message box's content, closed with its OK button (which confirms a confirm box).
	static string Message()
	{
		if (!MInfoBox.Self.gameObject.activeSelf) return null;
		string aText = Text("SystemFrame/Content");
		Tap("SystemFrame/OkBtn");
		return aText;
	}

	static TBaseType ServerPlayer(GameServer iServer) { lock (iServer.mPlayers) return iServer.mPlayers["1u"]; }

	/// <summary>
	/// The player, given iGive, logs in and opens the guild boss from the main menu (the guild's data asked first).
	/// </summary>
	static void OpenGuildBoss(GameServer iServer, GameFixture.TGive iGive)
	{
		GameFixture.EnterLobby(iServer, iGive);
		Tap("MainMenu/GuildBossBtn");
		Assert.True(GameFixture.RunUntil(() => MGuildBossUI.Self != null && MGuildBossUI.Self.gameObject.activeSelf));
		Assert.Equal(eMap.GuildBoss, MLobbyMap.sNowMapState);
		PlayerLoop.Run(0.5f);
	}

	// The guild boss screen's back button, confirmed: the guild map and its main screen.
	static void ToGuildMap()
	{
		GameFixture.Tap(MGuildBossUI.Self.FindChild("BackBth").gameObject);
		Tap("SystemFrame/OkBtn");
		Assert.True(GameFixture.RunUntil(() => TGuildMainManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TGuildMainManager.Self.mUI));
		Assert.Equal(eMap.Guild, MLobbyMap.sNowMapState);
	}

	/// <summary>
	/// The player, given iGive, goes from the guild boss to the guild map and opens building iKind from its building menu.
	/// </summary>
	static void OpenBuilding(GameServer iServer, GameFixture.TGive iGive, eBuildingKind iKind)
	{
		OpenGuildBoss(iServer, iGive);
		ToGuildMap();
		Reopen(iKind);
	}

	// From the guild's main screen the building menu (which asks for the guild anew), then building iKind.
	static void Reopen(eBuildingKind iKind)
	{
		if (TMainUIManger.Self.mUI.mNowUI != TGuildMainManager.Self.mUI)
		{
			Tap("MainMenu/BackBtn");
			Tap("MainMenu/BackBtn");
		}
		Tap("MainGroup/BuildBtn");
		Assert.True(GameFixture.RunUntil(() => TGuildBuildMenuManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TGuildBuildMenuManager.Self.mUI));
		Assert.Equal(UIText(200987) + UIText(200162) + ":LV " + GManData.mPlayer.ATKLV, Text("BuildingMain/Building_1/Word"));
		Tap("BuildingMain/Building_" + (int)iKind);
		Assert.True(TMainUIManger.Self.mUI.mNowUI == TGuildBuildDevelopManager.Self.mUI);
	}

	// Back from the screen shown to the guild map's main screen, then to the normal map: the leader and the menu again.
	static void Leave()
	{
		while (TMainUIManger.Self.mUI.mNowUI != TGuildMainManager.Self.mUI)
			Tap("MainMenu/BackBtn");
		Tap("MainMenu/BackBtn");
		Assert.True(GameFixture.RunUntil(() => GameObject.Find("MNpcManager/Npc9")?.GetComponent<TextMesh>("Name").text == "Hero"));
		Assert.Equal(eMap.Normal, MLobbyMap.sNowMapState);
		Assert.False(TGuildMainManager.Self.mUI.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find(cAnchor + "MainMenu/GuildBossBtn"));
		MGameSys.DoStartCoroutine(TGuildMainManager.Free());
		MGameSys.DoStartCoroutine(TPVPTeamBuildManager.Free());
		MGameSys.DoStartCoroutine(TSoldierListManager.Free());
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}

	// The team screen once shown from the guild boss (its title 101175).
	static void TeamShown()
	{
		Assert.True(GameFixture.RunUntil(() => TPVPTeamBuildManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TPVPTeamBuildManager.Self.mUI
			&& GameObject.Find(cAnchor + "MainMenu/Title")?.GetComponent<TextMesh>().text == UIText(101175)));
		PlayerLoop.Run(0.3f);
	}

	[Fact]
	public void TheGuildBossFromTheMenuTakesTheTeamEditedThereIsHitRankedAndFallsWithBoughtAttacksThenBackByTheGuildMap()
	{
		using (var aServer = new GameServer())
		{
			// Four soldiers 1002 beside the lord, 94 diamonds; the first to ask the guild leads it (the start button).
			OpenGuildBoss(aServer, (ref TBaseType p) =>
			{
				p.ItemAy = new[] { p.ItemAy[0], new TSaveItem(true) { ID = 1002 }, new TSaveItem(true) { ID = 1002 }, new TSaveItem(true) { ID = 1002 }, new TSaveItem(true) { ID = 1002 } };
				p.KeepData.Diamond = 94;
			});
			// The five soldiers in the attack team, from the boss's team button (the soldier list's cards, OK) and back.
			GameFixture.Tap(MGuildBossUI.Self.FindChild("TeamBuildBth").gameObject);
			TeamShown();
			Tap("MainMenu/RightBtn");
			MSoldierListUI aList = TSoldierListManager.Self.mUI;
			Assert.True(GameFixture.RunUntil(() => aList.gameObject.activeSelf));
			for (int i = 0; i < 5; i++)
				GameFixture.Tap(System.Linq.Enumerable.First(aList.GetComponentsInChildren<MItem>(), x => x.mIdx == i).gameObject);
			GameFixture.Tap(aList.FindChild("TeamOkBtn").gameObject);
			TeamShown();
			Tap("MainMenu/BackBtn");
			Assert.True(GameFixture.RunUntil(() => ServerPlayer(aServer).PvPTeam[4] == 5));
			Assert.False(TPVPTeamBuildManager.Self.mUI.gameObject.activeSelf);
			Assert.True(MGuildBossUI.Self.gameObject.activeSelf);
			QualitySettings.SetQualityLevel(1);
			GameFixture.Tap(MGuildBossUI.Self.FindChild("StartBth").gameObject);
			Assert.True(GameFixture.RunUntil(() => TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.Start));
			// Five soldiers: 5000 a hit, 20 hits for the boss's 100000 HP; the player ranked first.
			GameObject aAttack = MGuildBossUI.Self.FindChild("BCBtn").gameObject;
			GameFixture.Tap(aAttack);
			Assert.True(GameFixture.RunUntil(() => MGuildBossUI.mNowAtkValue == 5000));
			Assert.Equal(95000u, MGuildBossUI.mBossData.HP);
			Assert.Equal(1, MGuildBossUI.mNowRank);
			Assert.Equal("Hero", MGuildBossUI.mInjureRankData[0].Name);
			Assert.Equal(5000u, MGuildBossUI.mInjureRankData[0].AtkValue);
			Assert.False(TGuildBossTime.IsCDTimeZero);
			// During the cool-down each attack is bought (store kind 9: 5 diamonds below VIP 3) while 94 last.
			for (uint i = 2; i <= 19; i++)
			{
				GameFixture.Tap(aAttack);
				Tap("SystemFrame/OkBtn");
				Assert.True(GameFixture.RunUntil(() => MGuildBossUI.mNowAtkValue == i * 5000));
				Assert.Equal(94 - 5 * (i - 1), GManData.mPlayer.KeepData.Diamond);
			}
			GameFixture.Tap(aAttack);
			Tap("SystemFrame/OkBtn");
			Assert.Equal(UIText(200044), GameFixture.Message());
			// The cool-down waited out, the last attack; the boss falls with its fireworks.
			PlayerLoop.Run(60f);
			GameFixture.Tap(aAttack);
			Assert.True(GameFixture.RunUntil(() => MGuildBossUI.mBossData.HP == 0));
			Assert.True(GameFixture.RunUntil(() => TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.End));
			Assert.True(GameFixture.RunUntil(() => TGuildBossManager.Self.mFireWork.activeSelf, 30000));
			Assert.Equal(10f, TGuildBossManager.Self.mFireWork.FindChild("FireWork").particleEmitter.maxEmission);
			// A boss that fell takes no more attacks; started again, its bar is full at once.
			GameFixture.Tap(aAttack);
			Assert.False(MInfoBox.Self.gameObject.activeSelf);
			GameFixture.Tap(MGuildBossUI.Self.FindChild("StartBth").gameObject);
			Assert.True(GameFixture.RunUntil(() => MGuildBossUI.mBossData.HP == 100000));
			Assert.Equal("100.00%", MGuildBossUI.Self.GetComponent<TextMesh>("Blood/Word_Num").text);
			QualitySettings.SetQualityLevel(2);
			ToGuildMap();
			Leave();
		}
	}

	// Building iKind's name, as its screens write it.
	static string Name(eBuildingKind iKind) { return UIText(new[] { 0, 200987, 200989, 200990, 200988 }[(int)iKind]); }

	// Contribution iCount (1-20) to building iKind shown, confirmed at its price (money for the first five, then diamonds).
	static void Contribute(eBuildingKind iKind, int iCount)
	{
		Tap(cContribute);
		Assert.Equal(iCount <= 5 ? string.Format(UIText(201023), iCount * 1000, 100, Name(iKind)) : string.Format(UIText(201024), (iCount - 5) * 5, 100, Name(iKind)), Message());
		Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
		Assert.Equal(UIText(201025), Message());
		Assert.Equal(iCount, GManData.mPlayer.OrgBCount);
	}

	// The chairman raises building iKind a level for iCost of the guild's granary.
	static void Upgrade(eBuildingKind iKind, int iCost)
	{
		Reopen(iKind);
		byte aLv = GManData.GetGuildBuildingLv(iKind);
		Tap(cUpgrade);
		Assert.Equal(string.Format(UIText(201022), iCost, Name(iKind)), Message());
		Assert.True(GameFixture.RunUntil(() => GManData.GetGuildBuildingLv(iKind) == aLv + 1));
	}

	[Fact]
	public void ContributionChecksMoneyGranaryAndDiamondsRaisesProgressBetweenTheChairmansUpgradesAndStopsAtTwenty()
	{
		using (var aServer = new GameServer())
		{
			// The first to ask the guild leads it (3000 granary, level 1); 14000 money: contributions 1-4, not the 5th's 5000.
			OpenBuilding(aServer, (ref TBaseType p) => { p.Money = 14000; p.KeepData.Diamond = 0; }, eBuildingKind.Weapon);
			Assert.Equal(UIText(201012) + ":" + Guild.cStartGranary, Text("BuildingDetail/Pic/Word_2"));
			// The weapon workshop from level 0 to 1 (800 to complete); not yet complete again.
			Upgrade(eBuildingKind.Weapon, 1000);
			Tap(cUpgrade);
			Assert.Equal(UIText(201021), Message());
			Reopen(eBuildingKind.Weapon);
			for (int i = 1; i <= 4; i++)
				Contribute(eBuildingKind.Weapon, i);
			Assert.Equal(4000, GManData.mPlayer.Money);
			Assert.Contains("50.00%", Text("BuildingDetail/Pic/Word_3"));
			Tap(cContribute);
			Assert.Equal(UIText(200650), Message());

			// Given 1000 more and 4 diamonds: the 5th, then the 6th's 5 diamonds are not there.
			Leave();
			OpenBuilding(aServer, (ref TBaseType p) => { p.Money += 1000; p.KeepData.Diamond = 4; }, eBuildingKind.Weapon);
			Contribute(eBuildingKind.Weapon, 5);
			Tap(cContribute);
			Assert.Equal(UIText(200044), Message());

			// Given 600 diamonds (the 6th-20th): the workshop complete at the 8th stays at the guild's level 1; the
			// pharmacy and military camp raised to level 1 leave the guild no granary for the wine cellar's.
			Leave();
			OpenBuilding(aServer, (ref TBaseType p) => p.KeepData.Diamond = 600, eBuildingKind.Weapon);
			for (int i = 6; i <= 8; i++)
				Contribute(eBuildingKind.Weapon, i);
			Assert.Equal(800, MGuildBuildDevelopUI.mWeaponExp);
			Tap(cUpgrade);
			Assert.Equal(UIText(201057), Message());
			foreach (eBuildingKind aKind in new[] { eBuildingKind.Pharmacy, eBuildingKind.Military })
				Upgrade(aKind, 1000);
			Assert.Equal(0, GManData.GuildData.Granary);
			Reopen(eBuildingKind.Wine);
			Tap(cUpgrade);
			Assert.Equal(UIText(201020), Message());

			// The pharmacy complete with the 9th-16th, the military camp takes the 17th-20th; then no more today.
			Reopen(eBuildingKind.Pharmacy);
			for (int i = 9; i <= 16; i++)
				Contribute(eBuildingKind.Pharmacy, i);
			Reopen(eBuildingKind.Military);
			for (int i = 17; i <= 20; i++)
				Contribute(eBuildingKind.Military, i);
			Assert.Equal(400, MGuildBuildDevelopUI.mMilitaryExp);
			Tap(cContribute);
			Assert.Equal(UIText(201015), Message());
			Assert.Equal(0u, GManData.mPlayer.KeepData.Diamond);
			Assert.Equal(0, GManData.GuildData.Member[0].mAllGranary);
			Assert.Equal(20, ServerPlayer(aServer).OrgBCount);

			// The next day (the last login moved a day back, as the clock would) the contributions start again, with
			// 1000 more money, but the own granary is spent.
			Leave();
			lock (aServer.mPlayers)
			{
				TBaseType aPlayer = aServer.mPlayers["1u"];
				aPlayer.KeepData.LoginTime = System.DateTime.Now.AddDays(-1);
				aServer.mPlayers["1u"] = aPlayer;
			}
			OpenBuilding(aServer, (ref TBaseType p) => p.Money += 1000, eBuildingKind.Military);
			Assert.Equal(0, GManData.mPlayer.OrgBCount);
			Tap(cContribute);
			Assert.Equal(UIText(201016), Message());
			Leave();
		}
	}

	[Fact]
	public void UpgradeIsTheChairmansWhoAskedTheGuildFirst()
	{
		using (var aServer = new GameServer())
		{
			// Another player logs in and asks for the guild first: he leads it, and stays on the guild boss's map.
			lock (aServer.mPlayers) aServer.mPlayers["2u"] = Messages.NewPlayer(8);
			using (var aOther = new System.Net.Sockets.TcpClient("127.0.0.1", aServer.mPort))
			{
				var aStream = aOther.GetStream();
				byte[] aAccount = System.Text.Encoding.UTF8.GetBytes("2u"), aPassword = System.Text.Encoding.UTF8.GetBytes("u2");
				aStream.Write(GameServer.Frame(GMsgLogin.cMsgNo, GMsgLogin.cLogin, new TReply().Word(2).Bytes(aAccount).Word(2).Bytes(aPassword).ToArray()));
				aStream.Write(GameServer.Frame(GMsgGuild.cMsgNo, GMsgGuild.cGuildData, new byte[0]));
				aStream.Write(GameServer.Frame(GMsgPVP.cMsgNo, GMsgPVP.cGuildBoss, new byte[] { 2 }));
				var aReader = new System.IO.BinaryReader(aStream);
				for (int i = 0; i < 3; i++)
					aReader.ReadBytes(System.BitConverter.ToUInt16(aReader.ReadBytes(6), 2) - 6);
				// He stands on the boss's map beside the player, each of them once after a replay.
				OpenGuildBoss(aServer, null);
				Assert.True(GameFixture.RunUntil(() => System.Array.IndexOf(Names(), "Player8") >= 0));
				GameFixture.Tap(MGuildBossUI.Self.FindChild("BtnReplay").gameObject);
				Assert.True(GameFixture.RunUntil(() => MNpcManager.mGBossPlayerList.Count == 2 && string.Join(",", Names()) == "Hero,Player8"));
				PlayerLoop.Run(1f);
				Assert.Equal("Hero,Player8", string.Join(",", Names()));
				// He starts the boss: the player's screen shows the fight, its clock and ranking, and the attack. Then he hits
				// it: the player's screen shows his hit; the player's attack follows.
				aStream.Write(GameServer.Frame(GMsgPVP.cMsgNo, GMsgPVP.cGuildBoss, new byte[] { 7 }));
				Assert.True(GameFixture.RunUntil(() => MGuildBossUI.Self.FindChild("BCBtn").gameObject.activeSelf));
				Assert.False(MGuildBossUI.Self.FindChild("StartBth").gameObject.activeSelf);
				Assert.True(MGuildBossUI.Self.FindChild("RankFrame").gameObject.activeSelf);
				Assert.Contains(UIText(101173), MGuildBossUI.Self.GetComponent<TextMesh>("Title/Word_End").text);
				aStream.Write(GameServer.Frame(GMsgPVP.cMsgNo, GMsgPVP.cGuildBoss, new byte[] { 1 }));
				Assert.True(GameFixture.RunUntil(() => MGuildBossUI.Self.GetComponent<TextMesh>("Blood/Word_Num").text == "99.00%"));
				Assert.Equal("Player8", MGuildBossUI.mInjureRankData[0].Name);
				GameFixture.Tap(MGuildBossUI.Self.FindChild("BCBtn").gameObject);
				Assert.True(GameFixture.RunUntil(() => MGuildBossUI.Self.GetComponent<TextMesh>("Blood/Word_Num").text == "98.00%"));
				// Logged in, he is shown on the guild map too; the player goes on to the weapon workshop.
				ToGuildMap();
				Assert.True(GameFixture.RunUntil(() => string.Join(",", Names()) == "Hero,Player8"));
				Reopen(eBuildingKind.Weapon);
				Assert.Equal(8, GManData.GuildData.ChairManID);
				Tap(cUpgrade);
				Assert.Equal(UIText(200817), Message());
				// His connection closed, he is off the boss's map: opened again from the normal map, once built, the screen's own
				// state (ShowUI clears sIsDataSet) shows the player alone.
				aOther.Close();
				Assert.True(GameFixture.RunUntil(() => !aServer.Online("2u")));
				while (TMainUIManger.Self.mUI.mNowUI != TGuildMainManager.Self.mUI)
					Tap("MainMenu/BackBtn");
				Tap("MainMenu/BackBtn");
				Assert.True(GameFixture.RunUntil(() => GameObject.Find("MNpcManager/Npc9")?.GetComponent<TextMesh>("Name").text == "Hero"));
				PlayerLoop.Run(1f);
				Tap("MainMenu/GuildBossBtn");
				Assert.True(GameFixture.RunUntil(() => !MGuildBossUI.sIsDataSet));
				Assert.True(GameFixture.RunUntil(() => MGuildBossUI.sIsDataSet));
				PlayerLoop.Run(1f);
				Assert.Equal("Hero", string.Join(",", Names()));
				ToGuildMap();
				Leave();
			}
		}
	}

	// The names over the people on the map, in the order they were built.
	static string[] Names()
	{
		return System.Array.ConvertAll(GameObject.Find("MNpcManager").GetComponentsInChildren<TextMesh>(), x => x.text);
	}
}

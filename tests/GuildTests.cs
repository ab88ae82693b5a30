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

	// The player's own granary in the guild, as the guild keeps it.
	static void Granary(GameServer iServer, int iGranary)
	{
		lock (iServer.mGuild)
		{
			TMemberType aRow = iServer.mGuild.mMembers[0];
			aRow.mAllGranary = iGranary;
			iServer.mGuild.mMembers[0] = aRow;
		}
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
			// A boss that fell takes no more attacks.
			GameFixture.Tap(aAttack);
			Assert.False(MInfoBox.Self.gameObject.activeSelf);
			QualitySettings.SetQualityLevel(2);
			ToGuildMap();
			Leave();
		}
	}

	[Fact]
	public void ContributionChecksMoneyAndGranaryThenRaisesProgressAndCount()
	{
		using (var aServer = new GameServer())
		{
			// The weapon workshop at level 1 (800 to complete); 3000 money: the first two contributions (1000, 2000).
			OpenBuilding(aServer, (ref TBaseType p) => { p.ATKLV = 1; p.Money = 3000; }, eBuildingKind.Weapon);
			Assert.Equal(UIText(201012) + ":" + Guild.cStartGranary, Text("BuildingDetail/Pic/Word_2"));

			// The own granary (99) short of the first's 100.
			Granary(aServer, 99);
			Reopen(eBuildingKind.Weapon);
			Tap(cContribute);
			Assert.Equal(UIText(201016), Message());

			Granary(aServer, Guild.cStartGranary);
			Reopen(eBuildingKind.Weapon);
			foreach (int aCount in new[] { 1, 2 })
			{
				Tap(cContribute);
				Assert.Equal(string.Format(UIText(201023), aCount * 1000, 100, UIText(200987)), Message());
				Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
				Assert.Equal(UIText(201025), Message());
				Assert.Equal(aCount, GManData.mPlayer.OrgBCount);
			}
			Assert.Equal(0, GManData.mPlayer.Money);
			Assert.Equal(200, MGuildBuildDevelopUI.mWeaponExp);
			Assert.Equal(Guild.cStartGranary - 200, GManData.GuildData.Member[0].mAllGranary);
			Assert.Contains("25.00%", Text("BuildingDetail/Pic/Word_3"));
			Assert.Equal(2, ServerPlayer(aServer).OrgBCount);
			Assert.Equal(200, aServer.mGuild.mExp[(int)eBuildingKind.Weapon]);

			// The third's 3000 money is not there.
			Tap(cContribute);
			Assert.Equal(UIText(200650), Message());
			Leave();
		}
	}

	[Fact]
	public void UpgradeNeedsTheChairmanFullProgressAGuildAboveItAndTheGuildGranaryItShows()
	{
		using (var aServer = new GameServer())
		{
			// Another player leads the guild; its pharmacy at level 2 is one short of complete (1200), its upgrade
			// costs 3000 of the guild's 2000 granary, and the guild is at level 2.
			lock (aServer.mGuild)
			{
				aServer.mGuild.mChairManID = 99;
				aServer.mGuild.mGranary = 2000;
				aServer.mGuild.mLV = 2;
				aServer.mGuild.mExp[(int)eBuildingKind.Pharmacy] = 1199;
			}
			OpenBuilding(aServer, (ref TBaseType p) => p.HPLV = 2, eBuildingKind.Pharmacy);
			Tap(cUpgrade);
			Assert.Equal(UIText(200817), Message());

			// Each in turn, as the guild changes: he leads it, the pharmacy is complete, the guild rises, its granary grows.
			var aStepAy = new (System.Action<Guild> mChange, int mText)[]
			{
				(g => g.mChairManID = (int)ServerPlayer(aServer).ManID, 201021),
				(g => g.mExp[(int)eBuildingKind.Pharmacy] = 1200, 201057),
				(g => g.mLV = 3, 201020),
			};
			foreach (var aStep in aStepAy)
			{
				lock (aServer.mGuild) aStep.mChange(aServer.mGuild);
				Reopen(eBuildingKind.Pharmacy);
				Tap(cUpgrade);
				Assert.Equal(UIText(aStep.mText), Message());
			}
			// 2000 covers the progress column (1200) but not the price shown (3000).
			Assert.Equal(string.Format(UIText(201003), 3000), Text("BuildingDetail/Frame/Frame/Frame_1/Word_2"));

			lock (aServer.mGuild) aServer.mGuild.mGranary = 5000;
			Reopen(eBuildingKind.Pharmacy);
			Tap(cUpgrade);
			Assert.Equal(string.Format(UIText(201022), 3000, UIText(200989)), Message());
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.HPLV == 3));
			Assert.Equal(3, ServerPlayer(aServer).HPLV);
			Assert.Equal(2000, GManData.GuildData.Granary);
			Assert.Equal(0, MGuildBuildDevelopUI.mPharmacyExp);
			Assert.Equal(UIText(200989) + UIText(200162) + ":LV 3", Text("BuildingDetail/Pic/Word_1"));
			Leave();
		}
	}
}

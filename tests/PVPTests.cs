using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class PVPTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";
	const string cMenu = cAnchor + "MainMenu/";

	public PVPTests(GameFixture iGame) { }

	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(iPath)); }

	static TBaseType Saved(GameServer iServer)
	{
		lock (iServer.mPlayers) return iServer.mPlayers["1u"];
	}

	// Enters the lobby with two soldiers (the lord leads attack team 1, the second soldier team 2) and opens
	// the PVP team screen from the soldier menu.
	static MPVPTeamBuild OpenTeamBuild(GameServer iServer)
	{
		TBaseType aPlayer = Messages.NewPlayer(7);
		aPlayer.ItemAy = new[] { aPlayer.ItemAy[0], new TSaveItem(true) { ID = aPlayer.ItemAy[0].ID } };
		aPlayer.PvPTeam2 = new ushort[] { 2, 0, 0, 0, 0 };
		aPlayer.PvPTeam3 = new ushort[] { 1, 0, 0, 0, 0 };
		aPlayer.DBattleTeam = new ushort[10];
		lock (iServer.mPlayers) iServer.mPlayers["1u"] = aPlayer;
		GameFixture.EnterLobby(iServer);
		Tap(cMenu + "SoldierBtn");
		return ReopenTeamBuild();
	}

	// The soldier menu's team button.
	static MPVPTeamBuild ReopenTeamBuild()
	{
		Tap(cMenu + "SoldierMenu/PVPTeamBuildBtn");
		Assert.True(GameFixture.RunUntil(() => TPVPTeamBuildManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TPVPTeamBuildManager.Self.mUI
			&& GameObject.Find(cMenu + "Title")?.GetComponent<TextMesh>().text == TUITextManager.Self.GetUIText(10230)));
		PlayerLoop.Run(0.3f);
		return TPVPTeamBuildManager.Self.mUI;
	}

	// The team shown picked on the soldier list (the top bar's right button): the soldiers' cards tapped in order
	// (zero-based soldiers), then OK, back to the team screen.
	static void PickTeam(MPVPTeamBuild iUI, params int[] iIdxAy)
	{
		Tap(cMenu + "RightBtn");
		MSoldierListUI aList = TSoldierListManager.Self.mUI;
		Assert.True(GameFixture.RunUntil(() => aList.gameObject.activeSelf));
		foreach (int aIdx in iIdxAy)
			GameFixture.Tap(System.Linq.Enumerable.First(aList.GetComponentsInChildren<MItem>(), x => x.mIdx == aIdx).gameObject);
		GameFixture.Tap(aList.FindChild("TeamOkBtn").gameObject);
		Assert.True(GameFixture.RunUntil(() => GameObject.Find(cMenu + "BackBtn") != null));
	}

	// The top bar's back button, to the soldier menu.
	static void Back()
	{
		Tap(cMenu + "BackBtn");
		PlayerLoop.Run(0.5f);
	}

	static void Leave()
	{
		TMainUIManger.Self.mUI.ToLobby();
		MGameSys.Self.StartCoroutine(TPVPTeamBuildManager.Free());
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}

	[Fact]
	public void AnAttackTeamChangedOnTheSoldierMenusTeamScreenIsSavedOnTheServer()
	{
		using (var aServer = new GameServer())
		{
			MPVPTeamBuild aUI = OpenTeamBuild(aServer);
			PickTeam(aUI, 1, 0);
			Back();
			Assert.True(GameFixture.RunUntil(() => Saved(aServer).PvPTeam[1] == 1));
			Assert.Equal(new ushort[] { 2, 1, 0, 0, 0 }, Saved(aServer).PvPTeam);
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.PvPTeam[0] == 2));
			Assert.True(TSoldierMenuManager.Self.mObj.transform.Find("SoldierMenu").gameObject.activeSelf);
			Leave();
		}
	}

	[Fact]
	public void ATeamCostingMoreThanTheLeadPowerShowsRed()
	{
		using (var aServer = new GameServer())
		{
			MPVPTeamBuild aUI = OpenTeamBuild(aServer);
			TextMesh aCost = aUI.FindChild("ListFrame/Word_TotalCost_Num").GetComponent<TextMesh>();
			// The lord costs nothing; soldier 1004 costs 8.
			GManData.mPlayer.ItemAy[1].ID = 1004;
			GManData.mPlayer.LeadPower = 8;
			PickTeam(aUI, 0, 1);
			GameFixture.Tap(aUI.FindChild("PageBtn_1").gameObject);
			Assert.Equal("8/8".ToHtmlColor("#FFFF99"), aCost.text);
			GManData.mPlayer.LeadPower = 7;
			GameFixture.Tap(aUI.FindChild("PageBtn_1").gameObject);
			Assert.Equal("8/7".ToHtmlColor("#ff0000"), aCost.text);
			Leave();
		}
	}

	[Fact]
	public void ChangedAttackAndDefenceTeamsStayAfterAReload()
	{
		using (var aServer = new GameServer())
		{
			MPVPTeamBuild aUI = OpenTeamBuild(aServer);
			GameFixture.Tap(aUI.FindChild("PageBtn_2").gameObject);
			PickTeam(aUI, 0, 1);
			GameFixture.Tap(aUI.FindChild("PageBtn_4").gameObject);
			PickTeam(aUI, 1);
			Back();
			Assert.True(GameFixture.RunUntil(() => Saved(aServer).PvPTeam2[1] == 2 && Saved(aServer).DBattleTeam[0] == 2));
			Leave();
			// The second login of the day: no daily award.
			GSocket.Disconnect();
			GMsgLogin.SetAccountPassword("1u", "u1");
			TLoginManager.Self.mUI.LoginToSeverSelect();
			Tap(cAnchor + "ServerSelect/Sever0");
			UniWebView aPage = GameObject.Find("UniWebView").GetComponent<UniWebView>();
			Assert.True(GameFixture.RunUntil(() => TWelcomeManager.Self?.mUI != null && !MWelcomeUI.mIsWelcomeFinish && aPage.visible));
			Tap(cAnchor + "Welcome/OkBtn");
			Assert.True(GameFixture.RunUntil(() => MMapChanSys.Self.mScene == EScene.Lobby && GameObject.Find(cMenu + "SoldierBtn") != null));
			Assert.Equal(new ushort[] { 1, 2, 0, 0, 0 }, GManData.mPlayer.PvPTeam2);
			Assert.Equal(2, GManData.mPlayer.DBattleTeam[0]);
			Tap(cMenu + "SoldierBtn");
			aUI = ReopenTeamBuild();
			GameFixture.Tap(aUI.FindChild("PageBtn_2").gameObject);
			PlayerLoop.Run(0.3f);
			// Team 2 shown again: the lord and the soldier, each with its cost label.
			Assert.True(aUI.FindChild("Page1/Word_Cost_2").gameObject.activeSelf);
			Leave();
		}
	}

	[Fact]
	public void LeavingWithAnEmptyAttackTeamIsRefused()
	{
		using (var aServer = new GameServer())
		{
			MPVPTeamBuild aUI = OpenTeamBuild(aServer);
			PickTeam(aUI);
			Back();
			Assert.True(MInfoBox.Self.gameObject.activeSelf);
			Assert.Equal(TUITextManager.Self.GetUIText(200128), GameObject.Find(cAnchor + "SystemFrame/Content").GetComponent<TextMesh>().text);
			Tap(cAnchor + "SystemFrame/OkBtn");
			Assert.Same(aUI, TMainUIManger.Self.mUI.mNowUI);
			Assert.Equal(new ushort[] { 1, 0, 0, 0, 0 }, Saved(aServer).PvPTeam);
			Leave();
		}
	}

	[Fact]
	public void ATeamTheServerRefusedIsRolledBackAndLaterEditsAreStillSent()
	{
		using (var aServer = new GameServer())
		{
			MPVPTeamBuild aUI = OpenTeamBuild(aServer);
			// The lord twice: refused, the team screen rolls the team back.
			PickTeam(aUI, 0, 0);
			Back();
			PlayerLoop.Run(0.5f);
			Assert.Equal(new ushort[] { 1, 0, 0, 0, 0 }, GManData.mPlayer.PvPTeam);
			ReopenTeamBuild();
			PickTeam(aUI, 1);
			Back();
			Assert.True(GameFixture.RunUntil(() => Saved(aServer).PvPTeam[0] == 2));
			Assert.Equal(new ushort[] { 2, 0, 0, 0, 0 }, GManData.mPlayer.PvPTeam);
			Leave();
		}
	}

	// The guild's boss entry (its screen is not in the build), as the guild's chairman: the boss map and its screen.
	static void OpenGuildBoss(GameServer iServer)
	{
		OpenTeamBuild(iServer);
		TMainUIManger.Self.mUI.ToLobby();
		GManData.GuildData.Member = new[] { new TMemberType { mManID = (int)GManData.mPlayer.ManID, mPost = 1 } };
		GMsgPVP.Send_GuildBoss_Msg(2);
		Assert.True(GameFixture.RunUntil(() => MGuildBossUI.Self != null && MGuildBossUI.Self.gameObject.activeSelf));
		PlayerLoop.Run(0.5f);
	}

	static void LeaveGuildBoss()
	{
		GSocket.Disconnect();
		MGameSys.Self.StartCoroutine(TPVPTeamBuildManager.Free());
		MGameSys.Self.StartCoroutine(TGuildBossManager.Free());
		GameFixture.BackToLogin();
		GManData.GuildData = default(TGangDataType);
	}

	[Fact]
	public void TheChairmanStartsTheGuildBossAnAttackHitsItAndRanksThePlayerAndTheCooldownIsBought()
	{
		using (var aServer = new GameServer())
		{
			OpenGuildBoss(aServer);
			GameFixture.Tap(MGuildBossUI.Self.FindChild("StartBth").gameObject);
			Assert.True(GameFixture.RunUntil(() => TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.Start));
			GameFixture.Tap(MGuildBossUI.Self.FindChild("BCBtn").gameObject);
			// One soldier in the attack team: 1000 damage.
			Assert.True(GameFixture.RunUntil(() => MGuildBossUI.mNowAtkValue == 1000));
			Assert.Equal(99000u, MGuildBossUI.mBossData.HP);
			Assert.Equal(1, MGuildBossUI.mNowRank);
			Assert.Equal(1000u, MGuildBossUI.mInjureRankData[0].AtkValue);
			Assert.False(TGuildBossTime.IsCDTimeZero);
			// During the cooldown an attack is bought (store kind 9: 5 diamonds below VIP 3).
			uint aDiamond = GManData.mPlayer.KeepData.Diamond;
			GameFixture.Tap(MGuildBossUI.Self.FindChild("BCBtn").gameObject);
			if (MInfoBox.Self.gameObject.activeSelf) Tap(cAnchor + "SystemFrame/OkBtn");
			Assert.True(GameFixture.RunUntil(() => MGuildBossUI.mNowAtkValue == 2000));
			Assert.Equal(aDiamond - 5, GManData.mPlayer.KeepData.Diamond);
			Assert.Equal(98000u, MGuildBossUI.mBossData.HP);
			LeaveGuildBoss();
		}
	}

	[Fact]
	public void TheBossFallsAtHPZeroWithItsDeathSequenceAndFireworks()
	{
		using (var aServer = new GameServer())
		{
			OpenGuildBoss(aServer);
			// Five soldiers in the attack team: 5000 a hit, 20 hits for the boss's 100000 HP; diamonds buy the hits.
			GManData.mPlayer.KeepData.Diamond = 1000;
			lock (aServer.mPlayers)
			{
				TBaseType aSaved = aServer.mPlayers["1u"];
				aSaved.ItemAy = new[] { aSaved.ItemAy[0], aSaved.ItemAy[0], aSaved.ItemAy[0], aSaved.ItemAy[0], aSaved.ItemAy[0] };
				aSaved.PvPTeam = new ushort[] { 1, 2, 3, 4, 5 };
				aSaved.PvPTeamIDX = 0;
				aSaved.KeepData.Diamond = 1000;
				aServer.mPlayers["1u"] = aSaved;
			}
			QualitySettings.SetQualityLevel(1);
			GameFixture.Tap(MGuildBossUI.Self.FindChild("StartBth").gameObject);
			Assert.True(GameFixture.RunUntil(() => TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.Start));
			for (uint i = 1; i <= 20; i++)
			{
				GameFixture.Tap(MGuildBossUI.Self.FindChild("BCBtn").gameObject);
				if (MInfoBox.Self.gameObject.activeSelf) Tap(cAnchor + "SystemFrame/OkBtn");
				Assert.True(GameFixture.RunUntil(() => MGuildBossUI.mNowAtkValue == i * 5000));
			}
			Assert.Equal(0u, MGuildBossUI.mBossData.HP);
			Assert.True(GameFixture.RunUntil(() => TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.End));
			Assert.True(GameFixture.RunUntil(() => TGuildBossManager.Self.mFireWork.activeSelf, 30000));
			Assert.Equal(10f, TGuildBossManager.Self.mFireWork.FindChild("FireWork").particleEmitter.maxEmission);
			// A boss that fell takes no more attacks.
			GameFixture.Tap(MGuildBossUI.Self.FindChild("BCBtn").gameObject);
			Assert.False(MInfoBox.Self.gameObject.activeSelf);
			QualitySettings.SetQualityLevel(2);
			TGuildBossTime.BossStatus = TGuildBossTime.eBossStatus.Wait;
			TGuildBossTime.mCDTime = 0;
			LeaveGuildBoss();
		}
	}

	[Fact]
	public void TheGuildBossTeamIsEditedAndTheScreenGoesBackToTheBoss()
	{
		using (var aServer = new GameServer())
		{
			OpenGuildBoss(aServer);
			GameFixture.Tap(MGuildBossUI.Self.FindChild("TeamBuildBth").gameObject);
			Assert.True(GameFixture.RunUntil(() => TMainUIManger.Self.mUI.mNowUI == TPVPTeamBuildManager.Self.mUI));
			PlayerLoop.Run(0.5f);
			MPVPTeamBuild aUI = TPVPTeamBuildManager.Self.mUI;
			PickTeam(aUI, 0, 1);
			Back();
			Assert.True(GameFixture.RunUntil(() => Saved(aServer).PvPTeam[1] == 2));
			Assert.False(aUI.gameObject.activeSelf);
			Assert.True(MGuildBossUI.Self.gameObject.activeSelf);
			LeaveGuildBoss();
		}
	}

	// The ally select's entry (its screen is not in the build): siege stage 40001, ally 0 chosen with the lord
	// in front.
	static MPVPTeamBuild OpenSiege(GameServer iServer, int iAllies)
	{
		OpenTeamBuild(iServer);
		TMainUIManger.Self.mUI.ToLobby();
		MMapChanSys.Self.mMode = ePuzzleMode.SiegePvE;
		GManData.mPlayer.NPID = 40001;
		lock (iServer.mPlayers)
		{
			TBaseType aSaved = iServer.mPlayers["1u"];
			aSaved.NPID = 40001;
			iServer.mPlayers["1u"] = aSaved;
		}
		MFriendSelect.sPVPShowData.Clear();
		for (int i = 0; i < iAllies; i++)
		{
			var aAlly = new TFriendPVPTeamInfoData(true);
			aAlly.FMonsterAy[0] = new TFMonsterData(1004, 30, 0, 0, 0, 0, 4, 3, 3);
			MFriendSelect.sPVPShowData.Add(aAlly);
		}
		MFriendSelect.sFriendSelectedIdx = iAllies - 1;
		MPVPTeamBuild aUI = TPVPTeamBuildManager.Self.mUI;
		aUI.gameObject.SetActive(true);
		aUI.FriendSelectToPVPTeamBuild();
		Assert.True(GameFixture.RunUntil(() => TMainUIManger.Self.mUI.mNowUI == aUI && aUI.FindChild("mStartAutoWarBtn").gameObject.activeSelf));
		return aUI;
	}

	static void LeaveSiege()
	{
		if (Puzzle.Self != null) UnityEngine.Object.Destroy(Puzzle.Self.gameObject);
		MMapChanSys.Self.mMode = ePuzzleMode.Normal;
		MFriendSelect.sFriendSelectedIdx = -1;
		MFriendSelect.sPVPShowData.Clear();
		MGameSys.Self.StartCoroutine(TPVPTeamBuildManager.Free());
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}

	[Fact]
	public void ASiegeWithAnAllyStartsTheStagesBattle()
	{
		using (var aServer = new GameServer())
		{
			MPVPTeamBuild aUI = OpenSiege(aServer, 1);
			GameFixture.Tap(aUI.FindChild("OkBtn").gameObject);
			Assert.True(GameFixture.RunUntil(() => MMapChanSys.Self.mScene == EScene.Game));
			Assert.False(PuzzleConst.SiegePvEAuto);
			Assert.Equal(40001, GMsgWar.mData.ID);
			Assert.Equal(6001, GMsgWar.mData.DataAy[0].DataAy[0].ID);
			Assert.Equal(1004, GMsgWar.mData.DataAy[2].DataAy[0].ID);
			LeaveSiege();
		}
	}

	[Fact]
	public void TheAutoSiegeNeedsAPassedStageAndThreeDiamondsAWaveAndTheAutoPushALevel()
	{
		using (var aServer = new GameServer())
		{
			MPVPTeamBuild aUI = OpenSiege(aServer, 1);
			GameObject aAuto = aUI.FindChild("mStartAutoWarBtn").gameObject;
			GManData.mPlayer.NPID2 = 40001;
			GameFixture.Tap(aAuto);
			Assert.Equal(TUITextManager.Self.GetUIText(200438), GameObject.Find(cAnchor + "SystemFrame/Content").GetComponent<TextMesh>().text);
			Tap(cAnchor + "SystemFrame/OkBtn");
			// Stage 40001 has two waves: 6 diamonds.
			GManData.mPlayer.NPID2 = 40002;
			GManData.mPlayer.KeepData.Diamond = 5;
			GameFixture.Tap(aAuto);
			Assert.Equal(string.Format(TUITextManager.Self.GetUIText(200437), 6), GameObject.Find(cAnchor + "SystemFrame/Content").GetComponent<TextMesh>().text);
			Tap(cAnchor + "SystemFrame/OkBtn");
			GManData.mPlayer.KeepData.Diamond = 6;
			GameFixture.Tap(aAuto);
			Assert.True(GameFixture.RunUntil(() => MMapChanSys.Self.mScene == EScene.Game));
			Assert.True(PuzzleConst.SiegePvEAutoWithFriend);
			LeaveSiege();
		}
	}

	[Fact]
	public void TheAutoPushWithNoAllyNeedsThePlayersLevel()
	{
		using (var aServer = new GameServer())
		{
			MPVPTeamBuild aUI = OpenSiege(aServer, 0);
			GameObject aAuto = aUI.FindChild("mStartAutoWarBtn").gameObject;
			GManData.mPlayer.LV = (ushort)(PuzzleConst.LvAutoSinglePvE - 1);
			GameFixture.Tap(aAuto);
			Assert.True(MInfoBox.Self.gameObject.activeSelf);
			Tap(cAnchor + "SystemFrame/OkBtn");
			GManData.mPlayer.LV = (ushort)PuzzleConst.LvAutoSinglePvE;
			GameFixture.Tap(aAuto);
			Assert.True(GameFixture.RunUntil(() => MMapChanSys.Self.mScene == EScene.Game));
			Assert.True(PuzzleConst.SiegePvEAuto);
			LeaveSiege();
		}
	}

	[Fact]
	public void AQuickRaidPaysTheSiegeStagesWavesAtOnce()
	{
		using (var aServer = new GameServer())
		{
			MPVPTeamBuild aUI = OpenSiege(aServer, 1);
			int aMoney = GManData.mPlayer.Money;
			GameFixture.Tap(aUI.FindChild("QuickRaidBtn").gameObject);
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.True(GManData.mPlayer.Money > aMoney);
			Assert.Equal(Saved(aServer).Money, GManData.mPlayer.Money);
			Assert.Equal(Saved(aServer).ItemAy.Length, GManData.mPlayer.ItemAy.Length);
			Tap(cAnchor + "SystemFrame/OkBtn");
			Assert.Equal(EScene.Lobby, MMapChanSys.Self.mScene);
			TMainUIManger.Self.mUI.ToLobby();
			LeaveSiege();
		}
	}

	[Fact]
	public void TheCrossServerPVPScreenShowsTheOtherPlayersAsRivals()
	{
		using (var aServer = new GameServer())
		{
			TBaseType aRival = Messages.NewPlayer(8);
			aRival.Name = "Rival8";
			aRival.LV = 12;
			lock (aServer.mPlayers) aServer.mPlayers["2u"] = aRival;
			OpenTeamBuild(aServer);
			TMainUIManger.Self.mUI.ToLobby();
			// The PVP screen's cross-server entry (that screen is not in the build).
			GMsgPVP.Send_CrossServerPVP_Msg(1, 0, false, 0);
			Assert.True(GameFixture.RunUntil(() => TCrossServerPVPManager.Self?.mUI != null && TCrossServerPVPManager.Self.mUI.FindChild("PlayerChoose/Frame").gameObject.activeSelf));
			PlayerLoop.Run(0.5f);
			Assert.True(GMsgPVP.mDSPVPIsOpen);
			Assert.Equal("Rival8", MCrossServerPVPUI.mRivalDataAy[0].Name);
			Assert.Equal(string.Empty, MCrossServerPVPUI.mRivalDataAy[1].Name);
			GSocket.Disconnect();
			MGameSys.Self.StartCoroutine(TPVPTeamBuildManager.Free());
			MGameSys.Self.StartCoroutine(TCrossServerPVPManager.Free());
			GMsgPVP.mDSPVPIsOpen = false;
			GameFixture.BackToLogin();
		}
	}
	// The cross-server screen, entered with one rival (player 8, level iRivalLV, his lord leading his attack team).
	static MCrossServerPVPUI OpenCrossServer(GameServer iServer, ushort iRivalLV)
	{
		TBaseType aRival = Messages.NewPlayer(8);
		aRival.Name = "Rival8";
		aRival.LV = iRivalLV;
		lock (iServer.mPlayers) iServer.mPlayers["2u"] = aRival;
		OpenTeamBuild(iServer);
		TMainUIManger.Self.mUI.ToLobby();
		GMsgPVP.Send_CrossServerPVP_Msg(1, 0, false, 0);
		Assert.True(GameFixture.RunUntil(() => TCrossServerPVPManager.Self?.mUI != null && TCrossServerPVPManager.Self.mUI.FindChild("PlayerChoose/Frame").gameObject.activeSelf));
		PlayerLoop.Run(0.5f);
		return TCrossServerPVPManager.Self.mUI;
	}

	static void LeaveCrossServer()
	{
		GSocket.Disconnect();
		MGameSys.Self.StartCoroutine(TPVPTeamBuildManager.Free());
		MGameSys.Self.StartCoroutine(TCrossServerPVPManager.Free());
		GMsgPVP.mDSPVPIsOpen = false;
		TCrossServerPVPTime.mCDSecond = 0;
		MCrossServerPVPUI.mHistoryDataList?.Clear();
		GameFixture.BackToLogin();
	}

	[Fact]
	public void ACrossServerFightPlaysTheBattleWithTheVSIntroThenTheCoolDownIsBoughtAndTheHistoryReplayed()
	{
		using (var aServer = new GameServer())
		{
			MCrossServerPVPUI aUI = OpenCrossServer(aServer, 1);
			GameObject aFight = aUI.FindChild("PlayerChoose/Frame/PVPBtn").gameObject;
			GameFixture.Tap(aFight);
			Assert.True(GameFixture.RunUntil(() => MPVPVSAnim.Self != null));
			Assert.True(GameFixture.RunUntil(() => MMapChanSys.Self.mScene == EScene.Lobby && TMainUIManger.Self.mUI.mNowUI == aUI, 60000));
			Assert.Equal(0, GManData.mPVPKind);
			Assert.Equal(1, GManData.mPlayer.DSPVP.CHN);
			Assert.Equal(1, Saved(aServer).DSPVP.CHN);
			Assert.Equal(ePVPResult.IWin, MCrossServerPVPUI.mHistoryDataList[MCrossServerPVPUI.mHistoryDataList.Count - 1].Result);
			Assert.True(TCrossServerPVPTime.mCDSecond > 0);
			// The leader cheers, then the model goes.
			GameObject aLeader = aUI.GetComponentsInChildren<SangoAvatar>(true)[0].gameObject;
			Assert.True(GameFixture.RunUntil(() => aLeader.activeSelf));
			Assert.True(GameFixture.RunUntil(() => !aLeader.activeSelf, 20000));
			// The cool-down is bought (store kind 12) after the confirm box.
			uint aDiamond = GManData.mPlayer.KeepData.Diamond = 100;
			lock (aServer.mPlayers) { TBaseType aSaved = aServer.mPlayers["1u"]; aSaved.KeepData.Diamond = 100; aServer.mPlayers["1u"] = aSaved; }
			int aPrice = GManData.GetCrossServerPVPCDDiamond();
			GameFixture.Tap(aFight);
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Tap(cAnchor + "SystemFrame/OkBtn");
			Assert.Equal(GameFixture.Text(200043), GameFixture.Message());
			Assert.Equal(0, TCrossServerPVPTime.mCDSecond);
			Assert.Equal(aDiamond - aPrice, Saved(aServer).KeepData.Diamond);
			// The history row replays the fight: the leader cheers.
			GameFixture.Tap(aUI.FindChild("History").gameObject);
			Assert.Equal(6, GManData.mPVPKind);
			Assert.True(GameFixture.RunUntil(() => aLeader.activeSelf));
			GManData.mPVPKind = 0;
			LeaveCrossServer();
		}
	}

	[Fact]
	public void WithNoChallengeLeftOneIsBoughtWithDiamonds()
	{
		using (var aServer = new GameServer())
		{
			MCrossServerPVPUI aUI = OpenCrossServer(aServer, 1);
			GManData.mPlayer.DSPVP.CHN = TCrossServerPVPTime.cDayChallengeNum;
			GManData.mPlayer.KeepData.Diamond = 100;
			lock (aServer.mPlayers)
			{
				TBaseType aSaved = aServer.mPlayers["1u"];
				aSaved.DSPVP.CHN = TCrossServerPVPTime.cDayChallengeNum;
				aSaved.KeepData.Diamond = 100;
				aServer.mPlayers["1u"] = aSaved;
			}
			aUI.SetChallengeNum();
			GameFixture.Tap(aUI.FindChild("Info/ChallengeBtn_2").gameObject);
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Tap(cAnchor + "SystemFrame/OkBtn");
			GameFixture.Message();
			Assert.Equal(1, TCrossServerPVPTime.GetChallengeNum());
			Assert.Equal(1, Saved(aServer).DSPVP.BCHN);
			Assert.Equal(TCrossServerPVPTime.cDayChallengeNum - 1, Saved(aServer).DSPVP.CHN);
			LeaveCrossServer();
		}
	}
}


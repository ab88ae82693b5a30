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

	// What play earns: four soldiers 1002 (cost 5 each) beside the lord (cost 8), and iDiamond diamonds more.
	static GameFixture.TGive Soldiers(uint iDiamond = 0)
	{
		return (ref TBaseType p) =>
		{
			p.ItemAy = new[] { p.ItemAy[0], new TSaveItem(true) { ID = 1002 }, new TSaveItem(true) { ID = 1002 }, new TSaveItem(true) { ID = 1002 }, new TSaveItem(true) { ID = 1002 } };
			p.KeepData.Diamond += iDiamond;
		};
	}

	// A new player with the soldiers opens the PVP team screen from the main menu's soldier menu.
	static MPVPTeamBuild OpenTeamBuild(GameServer iServer, GameFixture.TGive iGive = null)
	{
		GameFixture.EnterLobby(iServer, iGive ?? Soldiers());
		Tap(cMenu + "SoldierBtn");
		return ReopenTeamBuild();
	}

	// The soldier menu's team button.
	static MPVPTeamBuild ReopenTeamBuild()
	{
		Tap(cMenu + "SoldierMenu/PVPTeamBuildBtn");
		return TeamBuildShown(10230);
	}

	// The team screen once shown with its top bar's title (text iTitle).
	static MPVPTeamBuild TeamBuildShown(int iTitle)
	{
		Assert.True(GameFixture.RunUntil(() => TPVPTeamBuildManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TPVPTeamBuildManager.Self.mUI
			&& GameObject.Find(cMenu + "Title")?.GetComponent<TextMesh>().text == TUITextManager.Self.GetUIText(iTitle)));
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

	// The top bar's back button.
	static void Back()
	{
		Tap(cMenu + "BackBtn");
		PlayerLoop.Run(0.5f);
	}

	static void Leave()
	{
		MGameSys.Self.StartCoroutine(TPVPTeamBuildManager.Free());
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}

	[Fact]
	public void TheSoldierMenusTeamScreenShowsTheTeamsCostAndHPAndSavesAChangedAttackTeam()
	{
		using (var aServer = new GameServer())
		{
			GameFixture.EnterLobby(aServer, Soldiers());
			// The team screen opens from the soldier menu with no exception in the log.
			var aLog = new System.IO.StringWriter();
			System.IO.TextWriter aError = System.Console.Error;
			System.Console.SetError(aLog);
			MPVPTeamBuild aUI;
			try
			{
				Tap(cMenu + "SoldierBtn");
				aUI = ReopenTeamBuild();
			}
			finally { System.Console.SetError(aError); }
			Assert.DoesNotContain("Exception", aLog.ToString());
			// The new player's attack team: the lord alone, cost 8 of the lead power 15, HP 400.
			TextMesh aCost = aUI.FindChild("ListFrame/Word_TotalCost_Num").GetComponent<TextMesh>();
			Assert.Equal("8/15".ToHtmlColor("#FFFF99"), aCost.text);
			Assert.Equal("400".ToHtmlColor("#FFFF99"), aUI.FindChild("ListFrame/Word_TotalHp_Num").GetComponent<TextMesh>().text);
			// A soldier, the lord and another soldier: 18, more than the lead power, shows red.
			PickTeam(aUI, 1, 0, 2);
			Assert.Equal("18/15".ToHtmlColor("#ff0000"), aCost.text);
			Back();
			Assert.False(aUI.gameObject.activeSelf);
			Assert.True(TSoldierMenuManager.Self.mObj.transform.Find("SoldierMenu").gameObject.activeSelf);
			Assert.True(GameFixture.RunUntil(() => Saved(aServer).PvPTeam[1] == 1));
			Assert.Equal(new ushort[] { 2, 1, 3, 0, 0 }, Saved(aServer).PvPTeam);
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.PvPTeam[0] == 2));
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
			// The second login of the day reads the teams again.
			GameFixture.EnterLobby(aServer);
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
	public void AnEmptyOrRefusedAttackTeamIsNotKeptAndLaterEditsAreStillSent()
	{
		using (var aServer = new GameServer())
		{
			MPVPTeamBuild aUI = OpenTeamBuild(aServer);
			// No soldier: leaving is refused.
			PickTeam(aUI);
			Back();
			Assert.Equal(TUITextManager.Self.GetUIText(200128), GameFixture.Message());
			Assert.Same(aUI, TMainUIManger.Self.mUI.mNowUI);
			// The lord twice: the server refuses, the team screen rolls the team back.
			PickTeam(aUI, 0, 0);
			Back();
			PlayerLoop.Run(0.5f);
			Assert.Equal(new ushort[] { 1, 0, 0, 0, 0 }, Saved(aServer).PvPTeam);
			Assert.Equal(new ushort[] { 1, 0, 0, 0, 0 }, GManData.mPlayer.PvPTeam);
			ReopenTeamBuild();
			PickTeam(aUI, 1);
			Back();
			Assert.True(GameFixture.RunUntil(() => Saved(aServer).PvPTeam[0] == 2));
			Assert.Equal(new ushort[] { 2, 0, 0, 0, 0 }, GManData.mPlayer.PvPTeam);
			Leave();
		}
	}

	// The PVP screen from the main menu, once the server told it the day's challenges and the cool-down.
	static MPVPUI OpenPVP()
	{
		Tap(cMenu + "PVPBtn");
		Assert.True(GameFixture.RunUntil(() => TPVPManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TPVPManager.Self.mUI
			&& GameObject.Find(cAnchor + "Connecting") == null));
		return TPVPManager.Self.mUI;
	}

	// The PVP screen's fight during the cool-down: its end is offered at its price and bought.
	static void BuyCoolDown(MPVPUI iUI)
	{
		int aPrice = GManData.GetPVPCDNeedDiamond();
		GameFixture.Tap(iUI.FindChild("FightBtn").gameObject);
		Assert.Equal(aPrice + GameFixture.Text(200208), GameFixture.Message());
		Assert.Equal(GameFixture.Text(200043), GameFixture.Message());
		Assert.Equal(0, TPVPTime.mCDSecond);
	}

	// A new player with the soldiers (and iGive), beside another player of the server, the ally offered.
	static void EnterWithAlly(GameServer iServer, GameFixture.TGive iGive = null)
	{
		lock (iServer.mPlayers) iServer.mPlayers["2u"] = Messages.NewPlayer(8);
		GameFixture.EnterLobby(iServer, iGive ?? Soldiers());
	}

	// The PVP screen's fight (after the cool-down of the last fight is bought, iBuyCoolDown): the ally select, then its
	// row iRow (List/Ally_0 the ally, NoAllyBtn none): the team screen with the siege's buttons.
	static MPVPTeamBuild OpenSiege(string iRow, bool iBuyCoolDown = false)
	{
		MPVPUI aPVP = OpenPVP();
		if (iBuyCoolDown) BuyCoolDown(aPVP);
		GameFixture.Tap(aPVP.FindChild("FightBtn").gameObject);
		Assert.True(GameFixture.RunUntil(() => TFriendSelectManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TFriendSelectManager.Self.mUI));
		GameFixture.Tap(TFriendSelectManager.Self.mUI.FindChild(iRow).gameObject);
		MPVPTeamBuild aUI = TPVPTeamBuildManager.Self.mUI;
		Assert.True(GameFixture.RunUntil(() => TMainUIManger.Self.mUI.mNowUI == aUI && aUI.gameObject.activeSelf));
		Assert.True(aUI.FindChild("mStartAutoWarBtn").gameObject.activeSelf && aUI.FindChild("QuickRaidBtn").gameObject.activeSelf);
		return aUI;
	}

	static void LeaveSiege()
	{
		if (Puzzle.Self != null) UnityEngine.Object.Destroy(Puzzle.Self.gameObject);
		MFriendSelect.sFriendSelectedIdx = -1;
		MGameSys.Self.StartCoroutine(TFriendSelectManager.Free());
		MGameSys.Self.StartCoroutine(TPVPManager.Free());
		Leave();
	}

	[Fact]
	public void ThePVPScreensFightListsTheAllyThenItsTeamScreenStartsTheSiegeAndBackReturnsToTheLobby()
	{
		using (var aServer = new GameServer())
		{
			EnterWithAlly(aServer);
			MPVPTeamBuild aUI = OpenSiege("List/Ally_0");
			MFriendSelect aSelect = TFriendSelectManager.Self.mUI;
			Assert.Equal("Player8", aSelect.FindChild("List/Ally_0/Word_Name").GetComponent<TextMesh>().text);
			Assert.False(aSelect.FindChild("List/Ally_1").gameObject.activeSelf);
			Assert.Equal(ePuzzleMode.SiegePvE, MMapChanSys.Self.mMode);
			// Back: the ally select, the PVP screen (no siege), the lobby.
			Back();
			Assert.Same(aSelect, TMainUIManger.Self.mUI.mNowUI);
			Back();
			Assert.Same(TPVPManager.Self.mUI, TMainUIManger.Self.mUI.mNowUI);
			Assert.Equal(ePuzzleMode.Normal, MMapChanSys.Self.mMode);
			Back();
			Assert.Null(TMainUIManger.Self.mUI.mNowUI);
			Assert.NotNull(GameObject.Find(cMenu + "PVPBtn"));
			// The siege with the ally.
			aUI = OpenSiege("List/Ally_0");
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
	public void TheCastleLinesResetShowsTheCastleMapAndBackReturnsToTheNormalMapWithTheLeader()
	{
		using (var aServer = new GameServer())
		{
			GameFixture.EnterLobby(aServer);
			GameFixture.Tap(OpenPVP().FindChild("ResetBtn").gameObject);
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Tap(cAnchor + "SystemFrame/OkBtn");
			Assert.True(GameFixture.RunUntil(() => MLobbyMap.sNowMapState == eMap.Castle && !GMsgLobby.sWaitPlayers));
			PlayerLoop.Run(0.5f);
			Back();
			Assert.True(GameFixture.RunUntil(() => MLobbyMap.sNowMapState == eMap.Normal && GameObject.Find("MNpcManager/Npc9") != null));
			MGameSys.Self.StartCoroutine(TPVPManager.Free());
			Leave();
		}
	}

	[Fact]
	public void TheAutoSiegeNeedsAPassedStageAndTheAutoPushWithNoAllyThePlayersLevel()
	{
		using (var aServer = new GameServer())
		{
			// With an ally: three diamonds a wave (stage 40001 has two), on a stage passed before only.
			EnterWithAlly(aServer);
			MPVPTeamBuild aUI = OpenSiege("List/Ally_0");
			Assert.Equal(string.Format(TUITextManager.Self.GetUIText(200437).ToHtmlColor("#FFFF99"), 6), aUI.FindChild("mStartAutoWarBtn/mEenmyFight").GetComponent<TextMesh>().text);
			GameFixture.Tap(aUI.FindChild("mStartAutoWarBtn").gameObject);
			Assert.Equal(TUITextManager.Self.GetUIText(200438), GameFixture.Message());
			Back();
			Back();
			Back();
			// With no ally: a new player is below the level.
			aUI = OpenSiege("NoAllyBtn");
			GameFixture.Tap(aUI.FindChild("mStartAutoWarBtn").gameObject);
			Assert.Equal(string.Format(TUITextManager.Self.GetUIText(200436), PuzzleConst.LvAutoSinglePvE), GameFixture.Message());
			LeaveSiege();
			EnterWithAlly(aServer, (ref TBaseType p) => p.LV = PuzzleConst.LvAutoSinglePvE);
			aUI = OpenSiege("NoAllyBtn");
			GameFixture.Tap(aUI.FindChild("mStartAutoWarBtn").gameObject);
			Assert.True(GameFixture.RunUntil(() => MMapChanSys.Self.mScene == EScene.Game));
			Assert.True(PuzzleConst.SiegePvEAuto);
			LeaveSiege();

			// The siege won with the ally, the lord's level meeting the stage's power (the auto push's fight ran the
			// cool-down), then the castle line reset: its first stage is passed. At the next login 5 diamonds are too few
			// for the auto siege, 6 start it.
			EnterWithAlly(aServer, (ref TBaseType p) => p.ItemAy[0].Lv = 50);
			GameFixture.Tap(OpenSiege("List/Ally_0", true).FindChild("OkBtn").gameObject);
			Walk.BackFromBattle();
			Assert.Equal((40002, 40002), (Saved(aServer).NPID, Saved(aServer).NPID2));
			MPVPUI aPVP = OpenPVP();
			BuyCoolDown(aPVP);
			GameFixture.Tap(aPVP.FindChild("ResetBtn").gameObject);
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Tap(cAnchor + "SystemFrame/OkBtn");
			Assert.True(GameFixture.RunUntil(() => Saved(aServer).NPID == 40001));
			GameFixture.EnterLobby(aServer, (ref TBaseType p) => p.KeepData.Diamond = 5);
			GameFixture.Tap(OpenSiege("List/Ally_0").FindChild("mStartAutoWarBtn").gameObject);
			Assert.Equal(string.Format(TUITextManager.Self.GetUIText(200437), 6), GameFixture.Message());
			GameFixture.EnterLobby(aServer, (ref TBaseType p) => p.KeepData.Diamond = 6);
			GameFixture.Tap(OpenSiege("List/Ally_0").FindChild("mStartAutoWarBtn").gameObject);
			Assert.True(GameFixture.RunUntil(() => MMapChanSys.Self.mScene == EScene.Game));
			Assert.False(PuzzleConst.SiegePvEAuto);
			LeaveSiege();
		}
	}

	[Fact]
	public void AQuickRaidPaysTheSiegeStagesWavesAtOnce()
	{
		using (var aServer = new GameServer())
		{
			EnterWithAlly(aServer);
			MPVPTeamBuild aUI = OpenSiege("List/Ally_0");
			int aMoney = GManData.mPlayer.Money;
			GameFixture.Tap(aUI.FindChild("QuickRaidBtn").gameObject);
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.True(GManData.mPlayer.Money > aMoney);
			Assert.Equal(Saved(aServer).Money, GManData.mPlayer.Money);
			Assert.Equal(Saved(aServer).ItemAy.Length, GManData.mPlayer.ItemAy.Length);
			Tap(cAnchor + "SystemFrame/OkBtn");
			Assert.Equal(EScene.Lobby, MMapChanSys.Self.mScene);
			LeaveSiege();
		}
	}

	[Fact]
	public void CrossServerFightsWithTheVSIntroUseTheDaysChallengesThenCoolDownsAndAChallengeAreBoughtAndTheHistoryReplayed()
	{
		using (var aServer = new GameServer())
		{
			// The other players of the server are the rivals: player 8, his lord leading his attack team.
			TBaseType aRival = Messages.NewPlayer(8);
			aRival.Name = "Rival8";
			lock (aServer.mPlayers) aServer.mPlayers["2u"] = aRival;
			GameFixture.EnterLobby(aServer);
			GameFixture.Tap(OpenPVP().FindChild("CrossServerBtn").gameObject);
			Assert.True(GameFixture.RunUntil(() => TCrossServerPVPManager.Self?.mUI != null && TCrossServerPVPManager.Self.mUI.FindChild("PlayerChoose/Frame").gameObject.activeSelf));
			PlayerLoop.Run(0.5f);
			MCrossServerPVPUI aUI = TCrossServerPVPManager.Self.mUI;
			Assert.True(GMsgPVP.mDSPVPIsOpen);
			Assert.Equal("Rival8", MCrossServerPVPUI.mRivalDataAy[0].Name);
			Assert.Equal(string.Empty, MCrossServerPVPUI.mRivalDataAy[1].Name);
			Assert.StartsWith("Challenges left: ", aUI.GetComponent<TextMesh>("Info/ChallengeBtn/Word").text);
			// The countdown to 21:30 runs on the server's clock: ten seconds later it shows ten less (00:00:00 after).
			System.TimeSpan aCountdown = System.TimeSpan.Parse(aUI.GetComponent<UILabel>("MainUi_Title/Word_Time").text);
			PlayerLoop.Run(10f);
			System.TimeSpan aLater = System.TimeSpan.Parse(aUI.GetComponent<UILabel>("MainUi_Title/Word_Time").text);
			Assert.InRange(aLater.TotalSeconds, System.Math.Max(0, aCountdown.TotalSeconds - 11), System.Math.Max(0, aCountdown.TotalSeconds - 9));
			GameObject aFight = aUI.FindChild("PlayerChoose/Frame/PVPBtn").gameObject;
			GameObject aLeader = aUI.GetComponentsInChildren<SangoAvatar>(true)[0].gameObject;
			// No exception on the way back from the first fight.
			var aLog = new System.IO.StringWriter();
			System.IO.TextWriter aError = System.Console.Error;
			System.Console.SetError(aLog);
			for (int i = 1; i <= TCrossServerPVPTime.cDayChallengeNum; i++)
			{
				if (i > 1)
				{
					// The cool-down is bought (store kind 12) after the confirm box.
					uint aDiamond = Saved(aServer).KeepData.Diamond;
					int aPrice = GManData.GetCrossServerPVPCDDiamond();
					GameFixture.Tap(aFight);
					Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
					Tap(cAnchor + "SystemFrame/OkBtn");
					Assert.Equal(GameFixture.Text(200043), GameFixture.Message());
					Assert.Equal(0, TCrossServerPVPTime.mCDSecond);
					Assert.Equal(aDiamond - aPrice, Saved(aServer).KeepData.Diamond);
				}
				// From the second fight the rival's lord has risen to a level that makes his team the stronger: the server
				// counts it lost, the team falls.
				if (i == 2)
					lock (aServer.mPlayers) aServer.mPlayers["2u"].ItemAy[0].Lv = 50;
				GameFixture.Tap(aFight);
				Assert.True(GameFixture.RunUntil(() => MPVPVSAnim.Self != null));
				Assert.True(GameFixture.RunUntil(() => i == 1 ? MClearMission.Self != null : MGameOverAnim.Self != null, 60000));
				Assert.True(GameFixture.RunUntil(() => MMapChanSys.Self.mScene == EScene.Lobby && TMainUIManger.Self.mUI.mNowUI == aUI, 60000));
				Assert.Equal(0, GManData.mPVPKind);
				Assert.Equal(i, GManData.mPlayer.DSPVP.CHN);
				Assert.Equal(i, Saved(aServer).DSPVP.CHN);
				Assert.Equal(i == 1 ? ePVPResult.IWin : ePVPResult.IFailure, MCrossServerPVPUI.mHistoryDataList[MCrossServerPVPUI.mHistoryDataList.Count - 1].Result);
				Assert.True(TCrossServerPVPTime.mCDSecond > 0);
				// The leader cheers or falls, then the model goes.
				Assert.True(GameFixture.RunUntil(() => aLeader.activeSelf));
				Assert.True(GameFixture.RunUntil(() => !aLeader.activeSelf, 20000));
				if (i == 1)
				{
					System.Console.SetError(aError);
					Assert.DoesNotContain("Exception", aLog.ToString());
					// The cool-down still runs after the screen is left and opened again.
					GameFixture.Tap(aUI.FindChild("MainUi_Title/BackBtn").gameObject);
					GameFixture.Tap(OpenPVP().FindChild("CrossServerBtn").gameObject);
					Assert.True(GameFixture.RunUntil(() => TMainUIManger.Self.mUI.mNowUI == aUI && GameObject.Find(cAnchor + "Connecting") == null));
					Assert.InRange(TCrossServerPVPTime.mCDSecond, 1, 300);
				}
			}
			// No challenge left: one is bought.
			GameFixture.Tap(aUI.FindChild("Info/ChallengeBtn_2").gameObject);
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Tap(cAnchor + "SystemFrame/OkBtn");
			GameFixture.Message();
			Assert.Equal(1, TCrossServerPVPTime.GetChallengeNum());
			Assert.Equal(1, Saved(aServer).DSPVP.BCHN);
			Assert.Equal(TCrossServerPVPTime.cDayChallengeNum - 1, Saved(aServer).DSPVP.CHN);
			// The oldest history row replays the first fight, won, as its battle with the VS intro; back on the screen the
			// leader cheers.
			GameFixture.Tap(aUI.FindChild("History").gameObject);
			Assert.Equal(6, GManData.mPVPKind);
			Assert.True(GameFixture.RunUntil(() => MPVPVSAnim.Self != null));
			Assert.True(GameFixture.RunUntil(() => MClearMission.Self != null, 60000));
			Assert.True(GameFixture.RunUntil(() => MMapChanSys.Self.mScene == EScene.Lobby && TMainUIManger.Self.mUI.mNowUI == aUI, 60000));
			Assert.True(GameFixture.RunUntil(() => aLeader.activeSelf));
			Assert.True(GameFixture.RunUntil(() => !aLeader.activeSelf, 20000));
			Assert.Equal(TCrossServerPVPTime.cDayChallengeNum - 1, Saved(aServer).DSPVP.CHN);
			// Back: the lobby. The next story battle is no PVP fight: a fall offers the revive.
			GameFixture.Tap(aUI.FindChild("MainUi_Title/BackBtn").gameObject);
			Assert.Null(TMainUIManger.Self.mUI.mNowUI);
			Assert.NotNull(GameObject.Find(cMenu + "PVPBtn"));
			Walk.PlayTutorial(aServer);
			Walk.ToConfirm(10101, 2);
			Walk.Start();
			Assert.True(Walk.Until(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(GameFixture.Text(200594), GameObject.Find(cAnchor + "SystemFrame/Content").GetComponent<TextMesh>().text);
			MGameSys.Self.StartCoroutine(TCrossServerPVPManager.Free());
			MGameSys.Self.StartCoroutine(TPVPManager.Free());
			GMsgPVP.mDSPVPIsOpen = false;
			TCrossServerPVPTime.mCDSecond = 0;
			MCrossServerPVPUI.mHistoryDataList?.Clear();
			Walk.Leave();
		}
	}

	[Fact]
	public void TheCastleLinesFightsUseTheDaysChallengesAndStartTheCoolDownWhoseEndAndFiveMoreChallengesAreBought()
	{
		using (var aServer = new GameServer())
		{
			// The cool-down's ends cost 5, 10, 15 and 20 diamonds, five more challenges 10: 10 more than a new player's.
			GameFixture.EnterLobby(aServer, (ref TBaseType p) => p.KeepData.Diamond += 10);
			for (int i = 0; i < TPVPTime.cDayChallengeNum; i++)
			{
				MPVPUI aPVP = OpenPVP();
				Assert.Equal((TPVPTime.cDayChallengeNum - i).ToString(), aPVP.GetComponent<TextMesh>("Word_Challenge").text);
				Assert.Equal(i > 0, TPVPTime.mCDSecond > 0);
				if (i > 0) Assert.Equal(5 * i, GManData.GetPVPCDNeedDiamond());
				if (i > 0) BuyCoolDown(aPVP);
				GameFixture.Tap(aPVP.FindChild("FightBtn").gameObject);
				Assert.True(GameFixture.RunUntil(() => TFriendSelectManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TFriendSelectManager.Self.mUI));
				GameFixture.Tap(TFriendSelectManager.Self.mUI.FindChild("NoAllyBtn").gameObject);
				MPVPTeamBuild aUI = TPVPTeamBuildManager.Self.mUI;
				Assert.True(GameFixture.RunUntil(() => TMainUIManger.Self.mUI.mNowUI == aUI && aUI.gameObject.activeSelf));
				GameFixture.Tap(aUI.FindChild("OkBtn").gameObject);
				// The lord alone is weaker than the first siege stage: the team falls, the revive is given up, the siege lost.
				Assert.True(Walk.Until(() => MInfoBox.Self.gameObject.activeSelf));
				Tap(cAnchor + "SystemFrame/CancelBtn");
				Assert.True(Walk.Until(() => MGameOverAnim.Self != null));
				Walk.BackFromBattle();
				Assert.Equal(40001, Saved(aServer).NPID);
			}
			// None left: the fight offers five more.
			MPVPUI aLast = OpenPVP();
			Assert.Equal("0", aLast.GetComponent<TextMesh>("Word_Challenge").text);
			GameFixture.Tap(aLast.FindChild("FightBtn").gameObject);
			Assert.Equal(GManData.GetBuyPVPChallengeNumDia() + GameFixture.Text(200208), GameFixture.Message());
			Assert.Equal(GameFixture.Text(200043), GameFixture.Message());
			Back();
			Assert.Equal(TPVPTime.cDayChallengeNum.ToString(), OpenPVP().GetComponent<TextMesh>("Word_Challenge").text);
			Assert.Equal(0u, Saved(aServer).KeepData.Diamond);
			MGameSys.Self.StartCoroutine(TFriendSelectManager.Free());
			MGameSys.Self.StartCoroutine(TPVPManager.Free());
			Leave();
		}
	}
}

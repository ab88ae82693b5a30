using System;
using System.Collections;
using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class BattleTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";

	public BattleTests(GameFixture iGame) { }

	static string Text(int iID) { return TUITextManager.Self.GetUIText(iID); }

	static GameObject Find(string iPath) { return GameObject.Find(cAnchor + iPath); }

	static bool Until(Func<bool> iDone) { return Walk.Until(iDone); }

	static string Said(string iPath) { GameObject aObj = Find(iPath); return aObj == null ? "" : aObj.GetComponent<TextMesh>().text; }

	/// <summary>
	/// A new player, his lord at level 50 when iStrong (power 1600; at level 1 he has 320), plays the tutorial battle;
	/// then stage iWarID with the first helper starts.
	/// </summary>
	static void StartBattle(GameServer iServer, bool iStrong, int iWarID, int iKind = 1)
	{
		GameFixture.EnterLobby(iServer, iStrong ? (ref TBaseType p) => p.ItemAy[0].Lv = 50 : null);
		Walk.PlayTutorial(iServer);
		Walk.ToConfirm(iWarID, iKind);
		Walk.Start();
	}

	[Fact]
	public void TheFrontierStageTellsItsStoryOneTapAtATimeAndItsWinShowsTheCombosAndClearBannerAndAdvancesTheMainStory()
	{
		using (var aServer = new GameServer())
		{
			// 10001 is the main story's frontier and has plot 1: two speakers, then the battle.
			StartBattle(aServer, true, 10001);
			Assert.True(Until(() => Said("PlotPlane/Talk").Contains("rebels")));
			Assert.Contains(Text(401001), Find("PlotPlane/PlotPlane_2/Name").GetComponent<TextMesh>().text);
			// A tap in the line's first second is dropped; after it the next speaker talks.
			GameFixture.Tap(Find("PlotPlane/InfoFrame_1_1"));
			PlayerLoop.Run(1.1f);
			Assert.Contains("rebels", Find("PlotPlane/Talk").GetComponent<TextMesh>().text);
			GameFixture.Tap(Find("PlotPlane/InfoFrame_1_1"));
			Assert.True(Until(() => Said("PlotPlane/Talk").Contains("archers")));
			Assert.Contains(Text(401004), Find("PlotPlane/PlotPlane_2/Name").GetComponent<TextMesh>().text);
			// The debug build's Skip button ends the story and the battle's rounds begin.
			DefineCenter.sDebugMode = true;
			GUI.sTapped = "Skip";
			PlayerLoop.Step();
			DefineCenter.sDebugMode = false;
			Assert.True(Until(() => MPlotPlayer.Self == null && MBattleStage.Self != null));

			// The server's combos for the lord's team against the stage's 300; the counter adds 25% a combo.
			int aCombo = Math.Min(PuzzleConst.MaxCombo, MWarConfirmUI.GetPvETeamFightPower(0) * 5 / 300);
			Assert.True(Until(() => Find("PuzzleUI/Combo_2(Clone)/Num_2/Word")?.GetComponent<UILabel>().text == aCombo.ToString()));
			Assert.Equal("+" + aCombo * 25 + "%", Find("PuzzleUI/Combo_2(Clone)/Num_1/Word").GetComponent<UILabel>().text);
			Assert.True(Until(() => MClearMission.Self != null && MGameSys.Self.mMusic.mEffName == "jin_003.mp3"));
			Assert.Equal(10002, GManData.mPlayer.NFID);
			Assert.Equal(10002, aServer.mPlayers["1u"].NFID);
			Assert.True(Until(() => MMapChanSys.Self.mScene == EScene.Lobby && TMainUIManger.Self?.mUI != null && Puzzle.Self == null));
			Assert.Equal(ePuzzleMode.Normal, MMapChanSys.Self.mMode);
			// The main story's list now opens the next stage.
			Walk.OpenKind(1);
			Walk.PickStage(10002);
			Walk.Leave();
		}
	}

	[Fact]
	public void TheRoundBannerShowsTwoDigitNumbersWithTheLeadingZeroHidden()
	{
		Walk.Run(MBattleStage.Init());
		MBattleStage.Self.Play(3, 12);
		Func<int, GameObject> aDigit = i => MBattleStage.Self.transform.Find("BattleStage/BattleNum_" + i).gameObject;
		Assert.Equal(new[] { "BattleNum_0001", "BattleNum_0004", "BattleNum_0002", "BattleNum_0003" },
			Array.ConvertAll(new[] { 1, 2, 3, 4 }, i => aDigit(i).GetComponent<UISprite>().spriteName));
		Assert.Equal(new[] { false, true }, new[] { aDigit(1).activeSelf, aDigit(3).activeSelf });
		MBattleStage.Self.Play(99, 0);
		Assert.Equal(new[] { "BattleNum_0010", "BattleNum_0010" }, new[] { aDigit(1).GetComponent<UISprite>().spriteName, aDigit(2).GetComponent<UISprite>().spriteName });
		MBattleStage.Self.Stop();
		Assert.False(MBattleStage.Self.gameObject.activeSelf);
		MGameSys.DoStartCoroutine(MBattleStage.Free());
		PlayerLoop.Step();
	}

	[Fact]
	public void TheBossCutInPlaysBeforeTheBossWaveAndItsSkipReturnsTimeToNormal()
	{
		using (var aServer = new GameServer())
		{
			StartBattle(aServer, true, 10101, 2);
			Assert.True(Until(() => MBossAnimation.Self != null && Find("Transitions/BossAnimation/AnimOne/WhiteFrame") != null));
			GameFixture.Tap(Find("Transitions/BossAnimation/AnimOne/WhiteFrame"));
			Assert.Equal(3f, Time.timeScale);
			Assert.True(Until(() => MBossAnimation.Self == null));
			Assert.Equal(1f, Time.timeScale);
			Walk.Leave();
		}
	}

	[Fact]
	public void TheComboRankBannerFollowsTheComboCount()
	{
		using (var aServer = new GameServer())
		{
			StartBattle(aServer, true, 10101, 2);
			Assert.True(Until(() => Puzzle.Self != null && Puzzle.Self.mCombo != null));
			int[] aCombos = { 4, 5, 7, 9, 11, 12, 21 };
			string[] aRanks = Array.ConvertAll(aCombos, n =>
			{
				IEnumerator aHint = Puzzle.Self.mCombo.SetComboHint(n);
				aHint.MoveNext();
				GameObject aBanner = Puzzle.Self.mUI.transform.Find("ComboCenter(Clone)").gameObject;
				return aBanner.activeSelf ? aBanner.transform.Find("Word/Word").GetComponent<UISprite>().spriteName : "";
			});
			Assert.Equal(new[] { "", "ComboLvWord_1", "ComboLvWord_2", "ComboLvWord_3", "ComboLvWord_4", "ComboLvWord_5", "ComboLvWord_6" }, aRanks);
			Walk.Leave();
		}
	}

	[Fact]
	public void AFallenTeamIsOfferedARevivePaidInDiamondsGivingUpOrTooFewDiamondsEndInTheGameOverBanner()
	{
		using (var aServer = new GameServer())
		{
			// The lord alone is weaker than the special stage 10101; the player holds the price of one revive.
			GameFixture.EnterLobby(aServer, (ref TBaseType p) => p.KeepData.Diamond = 5);
			Walk.PlayTutorial(aServer);
			Walk.ToConfirm(10101, 2);
			Walk.Start();
			Assert.True(Until(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(Text(200594), Find("SystemFrame/Content").GetComponent<TextMesh>().text);
			GameFixture.Tap(Find("SystemFrame/OkBtn"));
			Assert.True(Until(() => aServer.mPlayers["1u"].KeepData.Diamond == 0));
			// Revived, the team fights the wave again, falls again and gives up.
			Assert.True(Until(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(Text(200594), Find("SystemFrame/Content").GetComponent<TextMesh>().text);
			GameFixture.Tap(Find("SystemFrame/CancelBtn"));
			Assert.True(Until(() => MGameOverAnim.Self != null && MGameSys.Self.mMusic.mEffName == "jin_004.mp3"));
			Walk.BackFromBattle();
			Assert.Equal(10001, GManData.mPlayer.NFID);

			// The next fall: a revive with too few diamonds is refused, and the battle is lost.
			Walk.ToConfirm(10101, 2);
			Walk.Start();
			Assert.True(Until(() => MInfoBox.Self.gameObject.activeSelf));
			GameFixture.Tap(Find("SystemFrame/OkBtn"));
			Assert.Equal(Text(200114), GameFixture.Message());
			Assert.True(Until(() => MGameOverAnim.Self != null));
			Walk.BackFromBattle();
			Assert.Equal(10001, aServer.mPlayers["1u"].NFID);
			Walk.Leave();
		}
	}
}

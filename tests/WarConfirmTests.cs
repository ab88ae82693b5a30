using System;
using System.Collections;
using System.Linq;
using Server;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class WarConfirmTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/", cConfirm = cAnchor + "WarConfirm/";

	public WarConfirmTests(GameFixture iGame) { }

	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(cConfirm + iPath)); }

	static string Label(string iPath) { return GameObject.Find(cConfirm + iPath).GetComponent<TextMesh>().text; }

	/// <summary>
	/// Back from the war screens to the lobby with the top bar's back button.
	/// </summary>
	static void BackToLobby()
	{
		while (GameObject.Find(cAnchor + "MainMenu/WarBtn") == null)
		{
			Walk.Tap("MainMenu/BackBtn");
			PlayerLoop.Run(0.5f);
		}
	}

	[Fact]
	public void EachTeamTabShowsItsTeamAndAnotherIsMadeTheFightTeamBeforeTheStageEntryTakesTheEnergyAndGivesTheWaves()
	{
		using (var aServer = new GameServer())
		{
			GameFixture.EnterLobby(aServer);
			Walk.PlayTutorial(aServer);
			Walk.ToConfirm(10101, 2);
			Assert.Contains(Text(10018) + 1, Label("PageBtn_1/Word"));
			Assert.Contains(Text(431101), Label("Word_SecondWar"));
			// The lord has no leader skill.
			Assert.Contains(Text(10223), Label("Word_LSKName_1"));

			// A new player's five teams (the lord in the first): each tab shows its own, with no error.
			var aErrors = new System.IO.StringWriter();
			System.IO.TextWriter aLog = System.Console.Error;
			System.Console.SetError(aErrors);
			for (int i = 5; i >= 1; i--)
			{
				Tap("PageBtn_" + i);
				Assert.Equal(i - 1, Enumerable.Range(0, 5).Single(t => TWarConfirmManager.Self.mUI.transform.Find("Team" + t).gameObject.activeSelf));
			}
			System.Console.SetError(aLog);
			Assert.Equal("", aErrors.ToString());

			// Team 2 is shown: the start makes it the fight team first, then the stage is entered.
			Tap("PageBtn_2");
			Assert.Equal(0, GManData.mPlayer.FightTeamIDX);
			Tap("mOkBtn_2");
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.FightTeamIDX == 1));
			Assert.True(GameFixture.RunUntil(() => MMapChanSys.Self.mScene == EScene.Game && Puzzle.Self != null));
			Assert.Equal(1, aServer.mPlayers["1u"].FightTeamIDX);
			Assert.Equal(30 - 5, GManData.mPlayer.Energy);
			Assert.Equal(30 - 5, aServer.mPlayers["1u"].Energy);
			// Waves: the foot-soldier groups 6002 and 6003 of the special stage's row, then its boss.
			TMissonResultType aData = Puzzle.Self.mData;
			Assert.Equal(10101, aData.ID);
			Assert.Equal(new[] { 6002, 6003, 1004, 0 }, Array.ConvertAll(aData.DataAy, x => x.DataAy[0].ID)[0..4]);
			Assert.Equal(new byte[] { 1, 1, 1, 0 }, Array.ConvertAll(aData.DataAy, x => x.MK)[0..4]);
			Assert.False(TWarConfirmManager.Self.mUI.gameObject.activeSelf);
			Assert.Null(TMainUIManger.Self);
			Walk.Leave();
		}
	}

	[Fact]
	public void AutoClearWantsLevel40AndAPassedStageAndRoundSweepsCheckPlaysBagAndPowerInTurnAndRaiseTheLevel()
	{
		using (var aServer = new GameServer())
		{
			// A new player at level 1, his store of 50 holding 45 soldiers, plays the tutorial, then taps through the
			// first stage's story and wins it.
			GameFixture.EnterLobby(aServer, (ref TBaseType p) => p.ItemAy = p.ItemAy.Concat(Enumerable.Repeat(new TSaveItem(true) { ID = 1001 }, 44)).ToArray());
			Walk.PlayTutorial(aServer);
			Walk.ToConfirm(10001);
			Walk.Start();
			Walk.BackFromBattle();
			Assert.Equal(10002, aServer.mPlayers["1u"].NFID);

			// A main-story stage is auto-cleared from level 40, once it is passed.
			Walk.ToConfirm(10001);
			Assert.Contains(Text(200479), Label("mClearStageBtn/Word"));
			Tap("mClearStageBtn");
			Assert.Equal(string.Format(Text(200480), 40), Message());
			BackToLobby();

			// Stage 20001 sweeps in rounds: 11 go past its 10 plays a day, 2 bring 6 soldiers into a store with room
			// for 5, and the lord at level 1 is too weak for a stage of an uncleared group.
			Walk.ToConfirm(20001, 4);
			Assert.Contains(Text(200435), Label("mClearStageBtn/Word"));
			Tap("mClearStageBtn");
			for (int i = 0; i < 10; i++) Tap("mAddRoundBtn");
			Assert.Equal(string.Format(Text(200570), 11), Label("mOkRoundBtn/Word"));
			Tap("mOkRoundBtn");
			Assert.Equal(Text(200590), Message());
			for (int i = 0; i < 9; i++) Tap("mDecRoundBtn");
			Tap("mOkRoundBtn");
			Assert.Equal(string.Format(Text(200571), 6), Message());
			Tap("mDecRoundBtn");
			Tap("mOkRoundBtn");
			Assert.Equal(Text(200463), Message());
			BackToLobby();

			// The lord grown to level 50 is strong enough: the round is paid at once.
			GameFixture.EnterLobby(aServer, (ref TBaseType p) => p.ItemAy[0].Lv = 50);
			int aMoney = GManData.mPlayer.Money, aEnergy = GManData.mPlayer.Energy;
			MWarConfirmUI aUI = Walk.ToConfirm(20001, 4);
			Tap("mClearStageBtn");
			Tap("mOkRoundBtn");
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			TBaseType aSaved = aServer.mPlayers["1u"];
			Assert.Equal(string.Format(Text(200592), 1, aSaved.Money - aMoney, GManData.mPlayer.EXP, aSaved.ItemAy.Length - 45), Message());
			Assert.Equal((aSaved.Money, 1, 1, aEnergy - 4), (GManData.mPlayer.Money, (int)GManData.mPlayer.BPSAy[0].Count, (int)aSaved.BPSAy[0].Count, (int)aSaved.Energy));
			Assert.Equal(1, GManData.mPlayer.ClearStageAy[1]);
			Assert.InRange(PuzzleConst.ClearStageTime - Time.time, 599f, 600f);
			Assert.False(aUI.gameObject.activeSelf);
			// Its 140 experience pass level 1's 100: the player record brings level 2, one more lead power and two
			// more rooms in each store, as the level table gives.
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.LV == 2));
			Assert.Equal((140u, 16, 52, 52), (GManData.mPlayer.EXP, (int)GManData.mPlayer.LeadPower, GManData.mMaxItemNum, GManData.mMaxEItemNum));
			BackToLobby();

			// The sweep cools down: 10 minutes, bought off for 10 diamonds.
			Walk.ToConfirm(20001, 4);
			Tap("mClearStageBtn");
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(string.Format(Text(200464), 10, 10), GameObject.Find(cAnchor + "SystemFrame/Content").GetComponent<TextMesh>().text);
			GameFixture.Tap(GameObject.Find(cAnchor + "SystemFrame/OkBtn"));
			Assert.Equal(Text(200043), Message());
			Assert.Equal(0f, PuzzleConst.ClearStageTime);
			Assert.Equal(40u, GManData.mPlayer.KeepData.Diamond);
			BackToLobby();
			GameFixture.EnterLobby(aServer, (ref TBaseType p) => p.LV = 40);
			Walk.ToConfirm(10002);
			Tap("mClearStageBtn");
			Assert.Equal(Text(200481), Message());
			BackToLobby();

			// A passed main-story stage: its auto-clear is a battle that plays itself.
			Walk.ToConfirm(10001);
			Tap("mClearStageBtn");
			Assert.True(GameFixture.RunUntil(() => MMapChanSys.Self.mScene == EScene.Game));
			Assert.Equal(10001, PuzzleConst.PvEAutoClearStage);
			Assert.Equal(10001, Puzzle.Self.mData.ID);
			Walk.Leave();
		}
	}
}

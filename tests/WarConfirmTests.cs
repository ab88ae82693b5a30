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
	/// The message box's text once it is up, closed with its OK button.
	/// </summary>
	/// <summary>
	/// The lord (soldier 1) leads team 0; Shadow General (soldier 2, 1004 at level 50 with 10 bonus points, so
	/// his leader skill is awakened) leads team 1. The tutorial is done, the main story reached 10003, stage
	/// 20001 was played 8 times today and group 2 is not cleared.
	/// </summary>
	static TBaseType Player()
	{
		TBaseType aPlayer = Messages.NewPlayer(7);
		aPlayer.ItemAy = new[] { aPlayer.ItemAy[0], new TSaveItem(true) { ID = 1004, Lv = 50, AtkBonus = 5, HpBonus = 5 } };
		aPlayer.TeamDataAy = new TTeamDataType2[5];
		for (int i = 0; i < aPlayer.TeamDataAy.Length; i++)
			aPlayer.TeamDataAy[i] = new TTeamDataType2(new ushort[] { (ushort)(i < 2 ? i + 1 : 0), 0, 0, 0, 0 });
		GMark.Is(ref aPlayer.GameMark, 1, true);
		aPlayer.LV = 40;
		aPlayer.NFID = 10003;
		aPlayer.BPSAy = new[] { new TBonusPlaySaveData { WID = 20001, Count = 8 } };
		aPlayer.ClearStageAy = new byte[4];
		return aPlayer;
	}

	static IEnumerator Then(IEnumerator iRoutine, Action iDone)
	{
		yield return MGameSys.DoStartCoroutine(iRoutine);
		iDone();
	}

	/// <summary>
	/// Opens the war confirm for stage iWarID from the lobby, as the friend-helper screen does once the stage
	/// and the helper (Shadow General with 10 bonus points) are chosen.
	/// </summary>
	static MWarConfirmUI Open(int iWarID)
	{
		TFileWar.sNowWarID = iWarID;
		MMapChanSys.Self.mMode = ePuzzleMode.PvE;
		bool aLoaded = false;
		MGameSys.DoStartCoroutine(Then(TWarConfirmManager.Init(), () => aLoaded = true));
		Assert.True(GameFixture.RunUntil(() => aLoaded));
		MWarConfirmUI aUI = TWarConfirmManager.Self.mUI;
		aUI.gameObject.SetActive(true);
		var aHelper = new TFMonsterInfoData(true) { FMonster = new TFMonsterData(1004, 30, 0, 0, 0, 0, 4, 3, 3) };
		MGameSys.DoStartCoroutine(aUI.SetFriendSoldier(aHelper));
		TMainUIManger.Self.mUI.RetrunBack(aUI.gameObject, "FriendHelpToWarConfirm");
		Assert.True(GameFixture.RunUntil(() => GameObject.Find(cAnchor + "MainMenu/Title") != null));
		Assert.Equal(Text(10172), GameObject.Find(cAnchor + "MainMenu/Title").GetComponent<TextMesh>().text);
		return aUI;
	}

	/// <summary>
	/// After a battle has started: the battle goes, the war confirm is freed and the game is back at the login.
	/// </summary>
	static void Leave()
	{
		if (Puzzle.Self != null) UnityEngine.Object.Destroy(Puzzle.Self.gameObject);
		MMapChanSys.Self.mMode = ePuzzleMode.Normal;
		MGameSys.Self.StartCoroutine(TWarConfirmManager.Free());
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}

	[Fact]
	public void EachTeamTabShowsItsTeamAndAnotherIsMadeTheFightTeamBeforeTheStageEntryTakesTheEnergyAndGivesTheWaves()
	{
		using (var aServer = new GameServer())
		{
			GameFixture.EnterLobby(aServer);
			Walk.PlayTutorial(aServer);
			Walk.ToConfirm(10004);
			Assert.Contains(Text(10018) + 1, Label("PageBtn_1/Word"));
			Assert.Contains(Text(431004), Label("Word_SecondWar"));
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
			// Waves: the foot-soldier groups 6001, 6002 and 6003 of the stage's row, then its boss.
			TMissonResultType aData = Puzzle.Self.mData;
			Assert.Equal(10004, aData.ID);
			Assert.Equal(new[] { 6001, 6002, 6003, 1004, 0 }, Array.ConvertAll(aData.DataAy, x => x.DataAy[0].ID)[0..5]);
			Assert.Equal(new byte[] { 1, 1, 1, 1, 0 }, Array.ConvertAll(aData.DataAy, x => x.MK)[0..5]);
			Assert.False(TWarConfirmManager.Self.mUI.gameObject.activeSelf);
			Assert.Null(TMainUIManger.Self);
			Walk.Leave();
		}
	}

	[Fact]
	public void AutoClearWantsLevel40AndAPassedStageAndRoundSweepsCheckPlaysBagAndPowerInTurn()
	{
		using (var aServer = new GameServer())
		{
			lock (aServer.mPlayers) aServer.mPlayers["1u"] = Player();
			GameFixture.EnterLobby(aServer);

			// A main-story stage is auto-cleared from level 40, once it is passed.
			Open(10002);
			Assert.Contains(Text(200479), Label("mClearStageBtn/Word"));
			GManData.mPlayer.LV = 39;
			Tap("mClearStageBtn");
			Assert.Equal(string.Format(Text(200480), 40), Message());
			GManData.mPlayer.LV = 40;
			MWarConfirmUI aUI = Open(10003);
			Tap("mClearStageBtn");
			Assert.Equal(Text(200481), Message());

			// Stage 20001 sweeps in rounds: 3 go past its 10 plays a day, 2 bring up to 6 soldiers into a store
			// with room for 5 (the login does not count the stores yet), and the lord's team is too weak for a
			// stage of an uncleared group.
			Open(20001);
			Assert.Contains(Text(200435), Label("mClearStageBtn/Word"));
			Tap("mClearStageBtn");
			Tap("mAddRoundBtn");
			Tap("mAddRoundBtn");
			Assert.Equal(string.Format(Text(200570), 3), Label("mOkRoundBtn/Word"));
			Tap("mOkRoundBtn");
			Assert.Equal(Text(200590), Message());
			Tap("mDecRoundBtn");
			int aNowItems = GManData.mNowItemNum, aMaxItems = GManData.mMaxItemNum;
			GManData.mNowItemNum = GManData.mPlayer.ItemAy.Length;
			GManData.mMaxItemNum = GManData.mNowItemNum + 5;
			Tap("mOkRoundBtn");
			Assert.Equal(string.Format(Text(200571), 6), Message());
			GManData.mMaxItemNum += 5;
			Tap("mOkRoundBtn");
			Assert.Equal(Text(200463), Message());

			// Shadow General's team is strong enough: it becomes the fight team, then the 2 rounds are paid.
			Tap("PageBtn_2");
			Tap("mOkRoundBtn");
			Assert.Equal(string.Format(Text(200592), 2, 200, 280, 4), Message());
			Assert.Equal(1, GManData.mPlayer.FightTeamIDX);
			Assert.Equal(5000 + 200, GManData.mPlayer.Money);
			Assert.Equal(new ushort[] { 9, 1004, 1001, 1002, 1001, 1002 }, Array.ConvertAll(GManData.mPlayer.ItemAy, x => x.ID));
			Assert.Equal(10, GManData.mPlayer.BPSAy[0].Count);
			Assert.Equal(1, GManData.mPlayer.ClearStageAy[1]);
			Assert.Equal(30 - 8, GManData.mPlayer.Energy);
			TBaseType aSaved = aServer.mPlayers["1u"];
			Assert.Equal((5200, 10, 6, 22), (aSaved.Money, (int)aSaved.BPSAy[0].Count, aSaved.ItemAy.Length, (int)aSaved.Energy));
			Assert.InRange(PuzzleConst.ClearStageTime - Time.time, 599f, 600f);
			Assert.False(aUI.gameObject.activeSelf);

			// The sweep cools down: 10 minutes, bought off for 10 diamonds.
			Open(20001);
			Tap("mClearStageBtn");
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(string.Format(Text(200464), 10, 10), GameObject.Find(cAnchor + "SystemFrame/Content").GetComponent<TextMesh>().text);
			GameFixture.Tap(GameObject.Find(cAnchor + "SystemFrame/OkBtn"));
			Assert.Equal(Text(200043), Message());
			Assert.Equal(0f, PuzzleConst.ClearStageTime);
			Assert.Equal(40u, GManData.mPlayer.KeepData.Diamond);
			GManData.mNowItemNum = aNowItems;
			GManData.mMaxItemNum = aMaxItems;

			// A passed main-story stage: its auto-clear is a battle that plays itself.
			Open(10002);
			Tap("mClearStageBtn");
			Assert.True(GameFixture.RunUntil(() => MMapChanSys.Self.mScene == EScene.Game));
			Assert.Equal(10002, PuzzleConst.PvEAutoClearStage);
			Assert.Equal(10002, Puzzle.Self.mData.ID);
			Leave();
		}
	}
}

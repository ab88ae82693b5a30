using System;
using System.Collections;
using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class BattleTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";

	/// <summary>
	/// A welcome page still loading when an earlier test went back to the login is closed and freed once it is built
	/// (the page of the web view too), so that the login below shows a page of its own.
	/// </summary>
	public BattleTests(GameFixture iGame)
	{
		if (TWelcomeManager.Self == null) return;
		GameFixture.RunUntil(() => TWelcomeManager.Self.mUI != null);
		MWebViewConsole.Self.OpenWebView(false);
		MGameSys.Self.StartCoroutine(TWelcomeManager.Free());
		Assert.True(GameFixture.RunUntil(() => TWelcomeManager.Self == null));
	}

	static string Text(int iID) { return TUITextManager.Self.GetUIText(iID); }

	static GameObject Find(string iPath) { return GameObject.Find(cAnchor + iPath); }

	/// <summary>
	/// Runs frames until the condition holds, for the several seconds of game time a battle's waves take.
	/// </summary>
	static bool Until(Func<bool> iDone)
	{
		for (int i = 0; i < 5; i++)
			if (GameFixture.RunUntil(iDone)) return true;
		return false;
	}

	static string Said(string iPath) { GameObject aObj = Find(iPath); return aObj == null ? "" : aObj.GetComponent<TextMesh>().text; }

	/// <summary>
	/// The lord leads team 0; Shadow General (1004 at level 50) leads team 1, the fight team when iStrong. The main
	/// story reached iNFID.
	/// </summary>
	static TBaseType Player(bool iStrong, ushort iNFID)
	{
		TBaseType aPlayer = Messages.NewPlayer(7);
		aPlayer.ItemAy = new[] { aPlayer.ItemAy[0], new TSaveItem(true) { ID = 1004, Lv = 50 } };
		aPlayer.TeamDataAy = new TTeamDataType2[5];
		for (int i = 0; i < aPlayer.TeamDataAy.Length; i++)
			aPlayer.TeamDataAy[i] = new TTeamDataType2(new ushort[] { (ushort)(i < 2 ? i + 1 : 0), 0, 0, 0, 0 });
		aPlayer.FightTeamIDX = (byte)(iStrong ? 1 : 0);
		GMark.Is(ref aPlayer.GameMark, 1, true);
		aPlayer.NFID = iNFID;
		aPlayer.ClearStageAy = new byte[4];
		return aPlayer;
	}

	static IEnumerator Then(IEnumerator iRoutine, Action iDone)
	{
		yield return MGameSys.DoStartCoroutine(iRoutine);
		iDone();
	}

	/// <summary>
	/// Starts stage iWarID from its war confirm, as the friend-helper screen opens it, and waits for the battle.
	/// </summary>
	static void StartBattle(int iWarID)
	{
		TFileWar.sNowWarID = iWarID;
		MMapChanSys.Self.mMode = ePuzzleMode.PvE;
		bool aLoaded = false;
		MGameSys.DoStartCoroutine(Then(TWarConfirmManager.Init(), () => aLoaded = true));
		Assert.True(Until(() => aLoaded));
		MWarConfirmUI aUI = TWarConfirmManager.Self.mUI;
		aUI.gameObject.SetActive(true);
		MGameSys.DoStartCoroutine(aUI.SetFriendSoldier(new TFMonsterInfoData(true) { FMonster = new TFMonsterData(1004, 30, 0, 0, 0, 0, 4, 3, 3) }));
		TMainUIManger.Self.mUI.RetrunBack(aUI.gameObject, "FriendHelpToWarConfirm");
		Assert.True(Until(() => Find("MainMenu/Title") != null && Find("MainMenu/Title").GetComponent<TextMesh>().text == Text(10172)));
		GameFixture.Tap(Find("WarConfirm/mOkBtn_2"));
		Assert.True(Until(() => MMapChanSys.Self.mScene == EScene.Game));
	}

	static void Leave()
	{
		if (Puzzle.Self != null) UnityEngine.Object.Destroy(Puzzle.Self.gameObject);
		Assert.True(Until(() => Puzzle.Self == null));
		MMapChanSys.Self.mMode = ePuzzleMode.Normal;
		MGameSys.Self.StartCoroutine(TWarConfirmManager.Free());
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}

	[Fact]
	public void AStageWithAStoryShowsItsLinesOneTapAtATimeAndSkipEndsIt()
	{
		using (var aServer = new GameServer())
		{
			// 10001 is the main story's frontier and has plot 1: two speakers, then the battle.
			lock (aServer.mPlayers) aServer.mPlayers["1u"] = Player(true, 10001);
			GameFixture.EnterLobby(aServer);
			StartBattle(10001);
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
			Leave();
		}
	}

	[Fact]
	public void TheRoundBannerShowsTwoDigitNumbersWithTheLeadingZeroHidden()
	{
		bool aBuilt = false;
		MGameSys.DoStartCoroutine(Then(MBattleStage.Init(), () => aBuilt = true));
		Assert.True(Until(() => aBuilt));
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
			lock (aServer.mPlayers) aServer.mPlayers["1u"] = Player(true, 10004);
			GameFixture.EnterLobby(aServer);
			StartBattle(10004);
			Assert.True(Until(() => MBossAnimation.Self != null && Find("Transitions/BossAnimation/AnimOne/WhiteFrame") != null));
			GameFixture.Tap(Find("Transitions/BossAnimation/AnimOne/WhiteFrame"));
			Assert.Equal(3f, Time.timeScale);
			Assert.True(Until(() => MBossAnimation.Self == null));
			Assert.Equal(1f, Time.timeScale);
			Leave();
		}
	}

	[Fact]
	public void AWonStageShowsItsCombosAndTheClearBannerAndAdvancesTheMainStory()
	{
		using (var aServer = new GameServer())
		{
			lock (aServer.mPlayers) aServer.mPlayers["1u"] = Player(true, 10002);
			GameFixture.EnterLobby(aServer);
			int aPower = MWarConfirmUI.GetPvETeamFightPower(1);
			StartBattle(10002);
			// The server's combos for a team aPower strong against the stage's 450; the counter adds 25% a combo.
			int aCombo = Math.Min(PuzzleConst.MaxCombo, aPower * 5 / 450);
			Assert.True(Until(() => Puzzle.Self != null && Puzzle.Self.mUI != null && Find("PuzzleUI/Combo_2(Clone)/Num_2/Word") != null
				&& Find("PuzzleUI/Combo_2(Clone)/Num_2/Word").GetComponent<UILabel>().text == aCombo.ToString()));
			Assert.Equal("+" + aCombo * 25 + "%", Find("PuzzleUI/Combo_2(Clone)/Num_1/Word").GetComponent<UILabel>().text);
			Assert.True(Until(() => MClearMission.Self != null && MGameSys.Self.mMusic.mEffName == "jin_003.mp3"));
			Assert.Equal(10003, GManData.mPlayer.NFID);
			Assert.Equal(10003, aServer.mPlayers["1u"].NFID);
			Assert.True(Until(() => MMapChanSys.Self.mScene == EScene.Lobby && TMainUIManger.Self != null && Puzzle.Self == null));
			Leave();
		}
	}

	[Fact]
	public void TheComboRankBannerFollowsTheComboCount()
	{
		using (var aServer = new GameServer())
		{
			lock (aServer.mPlayers) aServer.mPlayers["1u"] = Player(true, 10002);
			GameFixture.EnterLobby(aServer);
			StartBattle(10002);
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
			Leave();
		}
	}

	[Fact]
	public void AFallenTeamIsOfferedARevivePaidInDiamondsAndGivingUpShowsTheGameOverBanner()
	{
		using (var aServer = new GameServer())
		{
			// The lord alone is weaker than stage 10004.
			lock (aServer.mPlayers) aServer.mPlayers["1u"] = Player(false, 10004);
			GameFixture.EnterLobby(aServer);
			StartBattle(10004);
			Assert.True(Until(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(Text(200594), Find("SystemFrame/Content").GetComponent<TextMesh>().text);
			GameFixture.Tap(Find("SystemFrame/OkBtn"));
			Assert.True(Until(() => aServer.mPlayers["1u"].KeepData.Diamond == 45));
			// Revived, the team fights the wave again, falls again and gives up.
			Assert.True(Until(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(Text(200594), Find("SystemFrame/Content").GetComponent<TextMesh>().text);
			GameFixture.Tap(Find("SystemFrame/CancelBtn"));
			Assert.True(Until(() => MGameOverAnim.Self != null && MGameSys.Self.mMusic.mEffName == "jin_004.mp3"));
			Assert.True(Until(() => MMapChanSys.Self.mScene == EScene.Lobby && Puzzle.Self == null));
			Assert.Equal(10004, GManData.mPlayer.NFID);
			Leave();
		}
	}
}

using System;
using System.Collections;
using System.Linq;
using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class WarTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";

	public WarTests(GameFixture iGame) { }

	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(cAnchor + iPath)); }

	static string Text(int iID) { return TUITextManager.Self.GetUIText(iID); }

	// The entries shown on a screen (its active MItem buttons), in place order.
	static MItem[] Items(MBaseUI iUI) { return iUI.GetComponentsInChildren<MItem>().OrderBy(i => i.mIdx).ToArray(); }

	// A new player (given iGive) enters the lobby and opens the battle-kind menu from the main menu.
	static void OpenWarKind(GameServer iServer, GameFixture.TGive iGive = null)
	{
		GameFixture.EnterLobby(iServer, iGive);
		Walk.OpenKind();
		Assert.Null(GameObject.Find(cAnchor + "MainMenu/WarBtn"));
	}

	[Fact]
	public void EachBattleKindListsItsStagesAndAStagePickedIsTheWarToCome()
	{
		using (var aServer = new GameServer())
		{
			OpenWarKind(aServer);
			MWarKindUI aMenu = TWarKindManager.Self.mUI;
			Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Enumerable.Range(0, 5).Select(i => Walk.Kind(i).GetComponent<MItem>().mIdx));
			Assert.Contains(Text(201101), Walk.Kind(3).GetComponent<TextMesh>("Word_Title").text);

			// The menu entry, its list, the stages of that kind in the war tables and the names of the last.
			var aKindAy = new (int mIdx, eWarState mState, int[] mIDAy, int[] mNameAy)[]
			{
				(1, eWarState.Normal, new[] { 10001 }, new[] { 430001, 431001 }),
				(2, eWarState.Specil, new[] { 10101 }, new[] { 430002, 431101 }),
				(3, eWarState.YY, new[] { 30001, 30002, 30003 }, new[] { 432001, 432103 }),
				(4, eWarState.EliteNormal, new[] { 20001 }, new[] { 430003, 431201 }),
			};
			MMainWarUI aList = TMainWarUIManager.Self.mUI;
			foreach (var aKind in aKindAy)
			{
				GameFixture.Tap(Walk.Kind(aKind.mIdx));
				Assert.True(aList.gameObject.activeSelf && !aMenu.gameObject.activeSelf);
				Assert.Equal(aList, TMainUIManger.Self.mUI.mNowUI);
				Assert.Equal(aKind.mState, aList.mNowState);
				Assert.Equal(aKind.mIDAy, Items(aList).Select(i => i.mID));
				Assert.Equal(Text(aKind.mNameAy[0]) + " " + Text(aKind.mNameAy[1]), Items(aList).Last().GetComponent<TextMesh>("Word").text);

				GameFixture.Tap(Items(aList).Last().gameObject);
				Assert.Equal(aKind.mIDAy.Last(), TFileWar.sNowWarID);
				Assert.True(GameFixture.RunUntil(() => TFriendHelpManager.Self.mUI.gameObject.activeSelf && GameObject.Find(cAnchor + "MainMenu/BackBtn") != null));
				Tap("MainMenu/BackBtn");
				Assert.True(GameFixture.RunUntil(() => aList.gameObject.activeSelf));
				Tap("MainMenu/BackBtn");
				Assert.True(aMenu.gameObject.activeSelf && !aList.gameObject.activeSelf);
			}
			Assert.False(GMsgWar.mIsLubuWar);

			Tap("MainMenu/BackBtn");
			Assert.False(aMenu.gameObject.activeSelf);
			Assert.NotNull(GameObject.Find(cAnchor + "MainMenu/WarBtn"));
			Walk.Leave();
		}
	}

	// From the lobby, the battle-kind menu's boss war, its first city and district iN: its detail shows the attempts used.
	static string District(int iN)
	{
		Walk.OpenKind(0);
		Assert.True(GameFixture.RunUntil(() => TLubuWarManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TLubuWarManager.Self.mUI
			&& GameObject.Find(cAnchor + "Connecting") == null));
		Assert.True(GMsgWar.mIsLubuWar);
		Tap("MapWarSelect/CityFrame/City0");
		return Detail(iN);
	}

	static string Detail(int iN)
	{
		Tap("MapWarSelect/DistrictFrame/District" + iN);
		Assert.Equal(50001 + iN, TFileWar.sNowWarID);
		return GameObject.Find(cAnchor + "MapWarDetail/OkBtn/Word").GetComponent<TextMesh>().text;
	}

	// The district's fight: its OK, the first helper, the war confirm's start (a stage of no stage group has one).
	static void Fight()
	{
		Tap("MapWarDetail/OkBtn");
		Assert.True(GameFixture.RunUntil(() => TMainUIManger.Self.mUI.mNowUI == TFriendHelpManager.Self.mUI && GameObject.Find(cAnchor + "MainMenu/BackBtn") != null));
		Walk.PickHelper();
		Tap("WarConfirm/OkBtn");
	}

	[Fact]
	public void BossWarDistrictsAreFoughtUntilTheirAttemptsAreUsedAndAFightBeyondTheEnergyIsRefused()
	{
		using (var aServer = new GameServer())
		{
			// A new player, his lord grown to level 50, past the tutorial.
			GameFixture.EnterLobby(aServer, (ref TBaseType p) => p.ItemAy[0].Lv = 50);
			Walk.PlayTutorial(aServer);

			// Lu Bu's Tent (mark 2) has one attempt: fought once, it is refused.
			Assert.Equal(Text(201091) + "  0/1", District(1));
			Assert.Contains(Text(434102), GameObject.Find(cAnchor + "MapWarDetail/TitleFrame/Word_Title").GetComponent<TextMesh>().text);
			Fight();
			Walk.BackFromBattle();
			Assert.Equal(Text(201091) + "  1/1", District(1));
			Tap("MapWarDetail/OkBtn");
			Assert.Equal(Text(200130), GameFixture.Message());

			// The Outer Camp (mark 1, three attempts) is fought until the energy (10 a fight of the 30) runs out.
			Assert.Equal(Text(201091) + "  0/3", Detail(0));
			Fight();
			Walk.BackFromBattle();
			Assert.Equal(Text(201091) + "  1/3", District(0));
			Fight();
			Walk.BackFromBattle();
			Assert.Equal(0, GManData.mPlayer.Energy);
			Assert.Equal(Text(201091) + "  2/3", District(0));
			Fight();
			Assert.Equal(Text(200591), GameFixture.Message());
			Assert.Equal(new byte[] { 2, 1 }, aServer.mLubuFightAy["1u"]);
			Walk.Leave();
		}
	}

	[Fact]
	public void PrizeBoxClaimedShowsAndCreditsItsPrize()
	{
		using (var aServer = new GameServer())
		{
			OpenWarKind(aServer);
			GameFixture.Tap(Walk.Kind(1));
			Tap("MainWar/PrizeBtn");
			Assert.True(GameFixture.RunUntil(() => TWarPrizeDetailManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TWarPrizeDetailManager.Self.mUI));
			// A new player's boxes are empty: box 1 is filled for 10 diamonds.
			Assert.Equal("PrizeBox_0", GameObject.Find(cAnchor + "WarPrizeDetail/Box1/Pic").GetComponent<UISprite>().spriteName);
			Tap("WarPrizeDetail/Box1");
			Assert.Equal(string.Format(Text(200077), 10), GameObject.Find(cAnchor + "SystemFrame/Content").GetComponent<TextMesh>().text);
			Tap("SystemFrame/OkBtn");
			Assert.True(GameFixture.RunUntil(() => GameObject.Find(cAnchor + "WarPrizeDetail/Box1/Pic").GetComponent<UISprite>().spriteName == "PrizeBox_1"));
			Assert.Equal(40u, GManData.mPlayer.KeepData.Diamond);
			int aMoney = GManData.mPlayer.Money, aSilver = GManData.mPlayer.SMoney;
			uint aDiamond = GManData.mPlayer.KeepData.Diamond;

			Tap("WarPrizeDetail/Box1");
			Assert.True(GameFixture.RunUntil(() => TWarPrizeEndManager.Self.mUI.gameObject.activeSelf));
			TextMesh Label(string iName) => GameObject.Find(cAnchor + "WarPrizeEnd/" + iName).GetComponent<TextMesh>();
			Assert.Equal("500", Label("Word_Gold_Num").text);
			Assert.Equal("50", Label("Word_Silver_Num").text);
			Assert.Contains("]1[", Label("Word_Num_6").text);
			Assert.Contains("]1[", Label("Word_Num_1").text);
			Assert.Contains("]0[", Label("Word_Num_2").text);
			Assert.Equal(aMoney + 500, GManData.mPlayer.Money);
			Assert.Equal(aSilver + 50, GManData.mPlayer.SMoney);
			Assert.Equal(aDiamond + 1, GManData.mPlayer.KeepData.Diamond);
			Assert.Equal(1, GManData.mPlayer.MtarialAy[0]);
			Assert.Equal("PrizeBox_0", GameObject.Find(cAnchor + "WarPrizeDetail/Box1/Pic").GetComponent<UISprite>().spriteName);

			Tap("WarPrizeEnd/OkBtn");
			Assert.False(TWarPrizeEndManager.Self.mUI.gameObject.activeSelf);
			Tap("MainMenu/BackBtn");
			Assert.NotNull(GameObject.Find(cAnchor + "MainMenu/WarBtn"));
			Walk.Leave();
		}
	}
}

/// <summary>
/// The way from the lobby into a battle, as the player taps it: the main menu's WarBtn, the battle-kind menu, a stage,
/// a helper, the war confirm's start.
/// </summary>
public static class Walk
{
	const string cAnchor = "UIRoot/Camera/Anchor/";

	public static GameObject Find(string iPath) { return GameObject.Find(cAnchor + iPath); }

	public static void Tap(string iPath) { Assert.True(Find(iPath) != null, iPath); GameFixture.Tap(Find(iPath)); }

	/// <summary>
	/// Runs frames until the condition holds, for the several seconds of game time a battle's waves take.
	/// </summary>
	public static bool Until(Func<bool> iDone)
	{
		for (int i = 0; i < 5; i++)
			if (GameFixture.RunUntil(iDone)) return true;
		return false;
	}

	/// <summary>
	/// Runs the coroutine to its end.
	/// </summary>
	public static void Run(IEnumerator iRoutine)
	{
		bool aDone = false;
		MGameSys.DoStartCoroutine(Then(iRoutine, () => aDone = true));
		Assert.True(Until(() => aDone));
	}

	static IEnumerator Then(IEnumerator iRoutine, Action iDone)
	{
		yield return MGameSys.DoStartCoroutine(iRoutine);
		iDone();
	}

	/// <summary>
	/// The battle-kind menu's entry iN (from 0: the boss war, then the main story, special, hero and elite stages): the
	/// N-th active object of its path, in hierarchy order, as the player host's PATH#N finds it.
	/// </summary>
	public static GameObject Kind(int iN)
	{
		Transform aFrame = Find("MapWarList/Frame").transform;
		var aActive = Enumerable.Range(0, aFrame.childCount).Select(aFrame.GetChild).Where(x => x.gameObject.activeInHierarchy).ToList();
		return aActive[iN].gameObject;
	}

	/// <summary>
	/// From the lobby, WarBtn opens the battle-kind menu; its entry iKind (when not negative) is tapped.
	/// </summary>
	public static void OpenKind(int iKind = -1)
	{
		Tap("MainMenu/WarBtn");
		Assert.True(GameFixture.RunUntil(() => TWarKindManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TWarKindManager.Self.mUI));
		if (iKind >= 0) GameFixture.Tap(Kind(iKind));
	}

	/// <summary>
	/// The stage iID of the list shown is tapped: the friend help comes with its helpers.
	/// </summary>
	public static void PickStage(int iID)
	{
		GameFixture.Tap(TMainWarUIManager.Self.mUI.GetComponentsInChildren<MItem>().Single(x => x.mID == iID).gameObject);
		Assert.True(GameFixture.RunUntil(() => TMainUIManger.Self.mUI.mNowUI == TFriendHelpManager.Self.mUI && Find("MainMenu/BackBtn") != null));
	}

	/// <summary>
	/// The helper row iRow of the friend help is tapped and chosen: the war confirm comes.
	/// </summary>
	public static MWarConfirmUI PickHelper(string iRow = "Frame2")
	{
		Tap("SoldierHelp/Frame/" + iRow);
		Assert.True(GameFixture.RunUntil(() => Find("SoldierInfo/ThreeButton/ChooseBtn") != null));
		Tap("SoldierInfo/ThreeButton/ChooseBtn");
		Assert.True(GameFixture.RunUntil(() => TMainUIManger.Self.mUI.mNowUI == TWarConfirmManager.Self.mUI && Find("MainMenu/Title")?.GetComponent<TextMesh>().text == GameFixture.Text(10172)));
		return TWarConfirmManager.Self.mUI;
	}

	/// <summary>
	/// The main story's stage iID with the first helper, to the war confirm.
	/// </summary>
	public static MWarConfirmUI ToConfirm(int iID, int iKind = 1)
	{
		OpenKind(iKind);
		PickStage(iID);
		return PickHelper();
	}

	/// <summary>
	/// The war confirm's start, until the battle scene is up.
	/// </summary>
	public static void Start()
	{
		Tap("WarConfirm/mOkBtn_2");
		Assert.True(Until(() => MMapChanSys.Self.mScene == EScene.Game && Puzzle.Self != null));
	}

	/// <summary>
	/// Runs the battle about to start to its end and back to the lobby, tapping through the stage's story when it tells one.
	/// </summary>
	public static void BackFromBattle()
	{
		Assert.True(Until(() => Puzzle.Self != null));
		Assert.True(Until(() =>
		{
			if (Find("PlotPlane/InfoFrame_1_1") != null) { PlayerLoop.Run(1.1f); Tap("PlotPlane/InfoFrame_1_1"); }
			return MMapChanSys.Self.mScene == EScene.Lobby && TMainUIManger.Self?.mUI != null && Puzzle.Self == null;
		}));
	}

	/// <summary>
	/// A new player's first start plays the tutorial battle (after the first stage's story); its end marks the tutorial played on both sides, and
	/// the main story has not moved on.
	/// </summary>
	public static void PlayTutorial(GameServer iServer)
	{
		ToConfirm(10001);
		Start();
		Assert.Equal(9001, Puzzle.Self.mData.ID);
		BackFromBattle();
		Assert.True(GMark.Is(GManData.mPlayer.GameMark, 1) && GMark.Is(iServer.mPlayers["1u"].GameMark, 1));
		Assert.Equal(10001, GManData.mPlayer.NFID);
	}

	/// <summary>
	/// Back to the login: the battle (if any) and the war screens go.
	/// </summary>
	public static void Leave()
	{
		if (Puzzle.Self != null) UnityEngine.Object.Destroy(Puzzle.Self.gameObject);
		Assert.True(Until(() => Puzzle.Self == null));
		MGameSys.Self.StartCoroutine(TWarKindManager.Free());
		MGameSys.Self.StartCoroutine(TMainWarUIManager.Free());
		MGameSys.Self.StartCoroutine(TLubuWarManager.Free());
		MGameSys.Self.StartCoroutine(TWarPrizeDetailManager.Free());
		MGameSys.Self.StartCoroutine(TWarPrizeEndManager.Free());
		MGameSys.Self.StartCoroutine(TFriendHelpManager.Free());
		MGameSys.Self.StartCoroutine(TWarConfirmManager.Free());
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}
}

using System;
using System.Linq;
using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class FriendHelpTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";

	public FriendHelpTests(GameFixture iGame) { }

	/// <summary>
	/// A player past the guide at level iLV, next stage iNFID, whose fight team is soldier iSoldier.
	/// </summary>
	static TBaseType Player(uint iManID, ushort iLV, ushort iNFID, ushort iSoldier)
	{
		TBaseType aPlayer = Messages.NewPlayer(iManID);
		GMark.Is(ref aPlayer.GameMark, 1, true);
		aPlayer.LV = iLV;
		aPlayer.NFID = iNFID;
		aPlayer.ItemAy[0].ID = iSoldier;
		aPlayer.ItemAy[0].Lv = 5;
		return aPlayer;
	}

	static void Tap(string iPath)
	{
		GameObject aObj = GameObject.Find(cAnchor + iPath);
		Assert.True(aObj != null, iPath);
		GameFixture.Tap(aObj);
	}

	// The text under the friend help's list frame, without its colour marks.
	static string Text(string iPath)
	{
		return System.Text.RegularExpressions.Regex.Replace(GameObject.Find(cAnchor + "SoldierHelp/Frame/" + iPath).GetComponent<TextMesh>().text, @"\[[0-9A-Fa-f]{6}\]|\[-\]", "");
	}

	// The first iCount rows of the helper list (row 0 is the template, the others its clones): name, title and points.
	static System.Collections.Generic.List<(string mName, string mTitle, string mPoints)> Rows(int iCount)
	{
		return Enumerable.Range(0, iCount).Select(i => i == 0 ? "Frame2" : "Frame2" + i)
			.Select(x => (Text(x + "/Word_PlayerName"), Text(x + "/Word_1"), Text(x + "/Word_2").Split(':').Last())).ToList();
	}

	// Opens the battle-kind menu's entry iKind and picks stage iID from its list: the friend help comes.
	static void OpenStage(int iKind, int iID)
	{
		Walk.OpenKind(iKind);
		Walk.PickStage(iID);
	}

	// Taps the refresh button and runs until the replies have come (iDone) and the list is built again.
	static void Refresh(Func<bool> iDone)
	{
		Tap("MainMenu/RightBtn");
		Assert.True(GameFixture.RunUntil(() => iDone() && GameObject.Find(cAnchor + "Connecting") == null));
		PlayerLoop.Run(0.1f);
	}

	[Fact]
	public void HelpersComeFromTheServerAndTheChosenOneIsKeptForTheBattle()
	{
		using (var aServer = new GameServer())
		{
			lock (aServer.mPlayers)
			{
				aServer.mPlayers["f"] = Player(21, 12, 10001, 1002);
				aServer.mPlayers["s1"] = Player(31, 9, 10001, 1003);
				aServer.mPlayers["s2"] = Player(32, 11, 10003, 1004);
				aServer.mPlayers["s3"] = Player(33, 30, 10001, 1003);
				aServer.mPlayers["s4"] = Player(34, 10, 10001, 1004);
			}
			// A player at level 10 with one friend plays the tutorial battle.
			GameFixture.EnterLobby(aServer, (ref TBaseType p) =>
			{
				p.LV = 10;
				p.NowFNum = 1;
				p.FriendAy = new[] { new TBaseFriendDataType { ManID = 21, LastUT = DateTime.Now.AddHours(-12) } };
			});
			Walk.PlayTutorial(aServer);

			// The player's next stage, picked from the main story's list: nothing is fetched yet, so three passing
			// soldiers fill the stranger rows, and nobody has cleared the stage.
			OpenStage(1, 10001);
			Assert.Equal(10001, TSecondWarManager.Self.mUI.StageIndex);
			Assert.Equal(new[] { "Passing soldier", "Passing soldier", "Passing soldier" }, Rows(3).Select(x => x.mName));
			Assert.Null(GameObject.Find(cAnchor + "SoldierHelp/Frame/Frame23"));
			Assert.Contains("Nobody has cleared", Text("Frame/Word"));

			// Refresh: the friend comes (seen 12 hours ago: 15 points) and the last clear of stage 10001 (Player32).
			Refresh(() => GManData.mFriendData.Count == 1);
			Assert.Equal(("Player21", "Friend", "15"), Rows(4)[3]);
			Assert.Contains("Player32", Text("Frame/Word"));

			// Refresh again: the friends are all known, so the strangers come, those nearest the player's level first
			// (10, 11, 9 of 10, 9, 11, 30), three at a time; the next refresh rotates on to the fourth.
			Refresh(() => GManData.mStrangerData.Count == 4);
			Assert.Equal(new[] { "Player34", "Player32", "Player31", "Player21" }, Rows(4).Select(x => x.mName));
			Assert.All(Rows(3), x => Assert.Equal(("Stranger", "5"), (x.mTitle, x.mPoints)));
			Refresh(() => MFriendHelpUI.sShowData.Take(3).Any(x => x.Friend.ManID == 33));
			Assert.Contains("Player33", Rows(3).Select(x => x.mName));

			// The last clear opens the team of the player who cleared it; back to the list.
			Tap("SoldierHelp/Frame/Frame");
			Assert.True(GameFixture.RunUntil(() => TPassStageManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TPassStageManager.Self.mUI));
			Assert.Contains("Player32", TPassStageManager.Self.mUI.GetComponent<TextMesh>("Player0/Name").text);
			Tap("MainMenu/BackBtn");
			Assert.True(GameFixture.RunUntil(() => TMainUIManger.Self.mUI.mNowUI == TFriendHelpManager.Self.mUI && GameObject.Find(cAnchor + "MainMenu/RightBtn") != null));

			// A helper row shows his soldier with the choose button, which takes him to the war confirm: the helper
			// kept for the battle. The war confirm's back button returns to the list, the list's to the stages.
			Assert.Equal("Player21", Rows(4)[3].mName);
			Tap("SoldierHelp/Frame/Frame23");
			Assert.Equal(3, MFriendHelpUI.sFriendSelectedIdx);
			Assert.True(GameFixture.RunUntil(() => GameObject.Find(cAnchor + "SoldierInfo/Owner")?.GetComponent<TextMesh>().text == "Player21"));
			Tap("SoldierInfo/ThreeButton/ChooseBtn");
			Assert.True(GameFixture.RunUntil(() => GManData.mHelpFriendSoldier.Friend.ManID == 21 && TMainUIManger.Self.mUI.mNowUI == TWarConfirmManager.Self.mUI
				&& GameObject.Find(cAnchor + "MainMenu/BackBtn") != null));
			Tap("MainMenu/BackBtn");
			Assert.True(GameFixture.RunUntil(() => GameObject.Find(cAnchor + "MainMenu/RightBtn") != null));
			Tap("MainMenu/BackBtn");
			Assert.True(TMainWarUIManager.Self.mUI.gameObject.activeSelf && TMainUIManger.Self.mUI.mNowUI == TMainWarUIManager.Self.mUI);
			Tap("MainMenu/BackBtn");
			Tap("MainMenu/BackBtn");
			Assert.Null(TMainUIManger.Self.mUI.mNowUI);

			// A hero (YY) stage's helpers come from its table and cost money.
			OpenStage(3, 30001);
			Assert.Equal(("Reinforcement", "0"), (Rows(1)[0].mTitle, Rows(1)[0].mPoints));
			Assert.Equal(TUITextManager.Self.GetUIText(TFileMonster.Self.mMonster.FindData(1003).NameID), Rows(1)[0].mName);
			Assert.Null(GameObject.Find(cAnchor + "MainMenu/RightBtn"));

			Walk.Run(TSecondWarManager.Free());
			Walk.Run(TPassStageManager.Free());
			GManData.mFriendData.Clear();
			GManData.mStrangerData.Clear();
			Walk.Leave();
		}
	}
}

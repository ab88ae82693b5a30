/*
 * Checks the lobby's main menu. Each button, or pair of buttons through the soldier menu, opens
 * its screen as the main UI's current screen with the menu buttons hidden. Back returns to the
 * full menu with no current screen. A second test uses the energy item lines on the STA screen
 * against the server's item counts. Every manager opened here is freed before disconnecting,
 * because later tests open the same screens again.
 */
using System;
using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class MainMenuTests
{
	const string cMenu = "UIRoot/Camera/Anchor/MainMenu/";

	public MainMenuTests(GameFixture iGame) { }

	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(cMenu + iPath)); }

	/// <summary>
	/// GameObject.Find skips inactive objects, so here shown means active in the hierarchy.
	/// </summary>
	static bool Shown(string iPath) { return GameObject.Find(cMenu + iPath) != null; }

	[Fact]
	public void EachMenuButtonOpensItsScreenOverTheHiddenMenuAndBackReturns()
	{
		using (var aServer = new GameServer())
		{
			GameFixture.EnterLobby(aServer);
			// The main UI must hold no FriendBtn child.
			foreach (Transform aChild in TMainUIManger.Self.mUI.transform)
				Assert.NotEqual("FriendBtn", aChild.name);

			// The taps that open each screen, and the screen; the soldier and tool lists open from the soldier menu.
			var aScreenAy = new (string[] mTaps, Func<MBaseUI> mUI)[]
			{
				(new[] { "StoreBtn" }, () => TStoreManager.Self?.mUI),
				(new[] { "PVPBtn" }, () => TPVPManager.Self?.mUI),
				(new[] { "KachaBtn" }, () => TKachaLobbyManager.Self?.mUI),
				(new[] { "STABtn" }, () => TSTAInfoManager.Self?.mUI),
				(new[] { "SoldierBtn", "SoldierMenu/SoldierListBtn" }, () => TSoldierListManager.Self?.mUI),
				(new[] { "SoldierBtn", "SoldierMenu/ToolListBtn" }, () => TToolListManager.Self?.mUI),
			};
			// Each entry pairs its taps with a getter for its screen. The getter is read through
			// ?. because the manager exists only after the taps.
			foreach (var aScreen in aScreenAy)
			{
				foreach (string aTap in aScreen.mTaps)
					Tap(aTap);
				// The first tap's name is the assertion message, so a failure names the screen
				// that did not open.
				Assert.True(GameFixture.RunUntil(() => aScreen.mUI() != null && TMainUIManger.Self.mUI.mNowUI == aScreen.mUI()), aScreen.mTaps[0]);
				Assert.True(aScreen.mUI().gameObject.activeSelf);
				Assert.False(Shown("StoreBtn") || Shown("SoldierBtn") || Shown("STABtn") || Shown("SoldierMenu"));

				Tap("BackBtn");
				Assert.False(aScreen.mUI().gameObject.activeSelf);
				// Screens reached through the soldier menu need a second Back to leave that menu.
				if (aScreen.mTaps.Length > 1)
				{
					Assert.True(Shown("SoldierMenu") && Shown("BackBtn"));
					Tap("BackBtn");
				}
				Assert.True(Shown("StoreBtn") && Shown("PVPBtn") && Shown("KachaBtn") && Shown("STABtn") && Shown("SoldierBtn"));
				Assert.False(Shown("BackBtn") || Shown("SoldierMenu"));
				// Back in the lobby there is no current screen, which every later screen check
				// relies on.
				Assert.Null(TMainUIManger.Self.mUI.mNowUI);
			}

			// The soldier list's cards leave no card of their own over the lobby.
			Assert.Null(GameObject.Find("UIRoot/Camera/Anchor/SoldierFrame_1"));
			// All six managers are freed, because the loop left each screen deactivated, not
			// destroyed.
			MGameSys.Self.StartCoroutine(TStoreManager.Free());
			MGameSys.Self.StartCoroutine(TPVPManager.Free());
			MGameSys.Self.StartCoroutine(TKachaLobbyManager.Free());
			MGameSys.Self.StartCoroutine(TSTAInfoManager.Free());
			MGameSys.Self.StartCoroutine(TSoldierListManager.Free());
			MGameSys.Self.StartCoroutine(TToolListManager.Free());
			GSocket.Disconnect();
			GameFixture.BackToLogin();
		}
	}

	[Fact]
	public void AnEnergyItemLineTappedAddsOneOfItsKindOrShowsWhyNot()
	{
		using (var aServer = new GameServer())
		{
			// The player enters with UGEAy[1] already at byte.MaxValue, while UGEAy[0] starts at
			// 0.
			GameFixture.EnterLobby(aServer, (ref TBaseType p) => p.UGEAy[1] = byte.MaxValue);
			Tap("STABtn");
			Assert.True(GameFixture.RunUntil(() => TSTAInfoManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TSTAInfoManager.Self.mUI));
			TextMesh aNum = TSTAInfoManager.Self.mUI.GetComponent<TextMesh>("Item1/Num");
			Assert.Equal("0", aNum.text);

			GameFixture.Tap(TSTAInfoManager.Self.mUI.FindChild("Item1").gameObject);
			Assert.True(GameFixture.RunUntil(() => aNum.text == "1"));
			// Item1 raises the count by one on both the label and the server record.
			Assert.Equal(1, aServer.mPlayers["1u"].UGEAy[0]);
			GameFixture.Tap(TSTAInfoManager.Self.mUI.FindChild("Item2").gameObject);
			// Item2, already at the maximum, gives 200123 and its count stays at byte.MaxValue.
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(GameFixture.Text(200123), GameFixture.Message());
			Assert.Equal(byte.MaxValue, GManData.mPlayer.UGEAy[1]);

			Tap("BackBtn");
			MGameSys.Self.StartCoroutine(TSTAInfoManager.Free());
			GSocket.Disconnect();
			GameFixture.BackToLogin();
		}
	}
}

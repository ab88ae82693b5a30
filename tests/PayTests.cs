/*
 * Drives the store hub's other payments against a local GameServer. These are the card points
 * screen, with its card kinds and a refused card, and the MyCard and Alipay pack lists, whose
 * payments end cancelled. EnterStore and LeaveStore bracket each test, and Now waits for a screen
 * to become the main UI's current screen. Payment results are only written as console errors, so
 * the second test captures Console.Error and checks its text. The MyCard auth URL is a private
 * static field, set by reflection before the store opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class PayTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";

	public PayTests(GameFixture iGame) { }

	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(cAnchor + iPath)); }

	/// <summary>
	/// The screen getter is called again on every check, because its manager can be null until the
	/// tap is handled.
	/// </summary>
	static bool Now(Func<MBaseUI> iUI) { return GameFixture.RunUntil(() => iUI() != null && TMainUIManger.Self.mUI.mNowUI == iUI()); }

	// Into the lobby of iServer, then the store hub from the menu.
	static void EnterStore(GameServer iServer)
	{
		GameFixture.EnterLobby(iServer);
		Tap("MainMenu/StoreBtn");
		Assert.True(Now(() => TStoreManager.Self?.mUI));
	}

	// The iN-th active object at iPath (from the anchor) in hierarchy order, as the player host's PATH#N picks it.
	static GameObject Nth(string iPath, int iN)
	{
		// The walk starts at UIRoot, which is why Skip(1) drops that first segment. Each further
		// name keeps all matching children of every node, so duplicate names stay separate. For
		// example, ("JewelStore/Frame/Frame(Clone)", 3) gives the third active Frame(Clone) in
		// hierarchy order. ElementAt throws if fewer are active.
		var aNodes = new List<Transform> { GameObject.Find("UIRoot").transform };
		foreach (string aName in (cAnchor + iPath).Split('/').Skip(1))
			aNodes = aNodes.SelectMany(x => Enumerable.Range(0, x.childCount).Select(x.GetChild)).Where(x => x.name == aName).ToList();
		return aNodes.Select(x => x.gameObject).Where(x => x.activeInHierarchy).ElementAt(iN - 1);
	}

	static void LeaveStore()
	{
		Tap("MainMenu/BackBtn");
		MGameSys.Self.StartCoroutine(TStoreManager.Free());
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}

	[Fact]
	public void CardPointsShowTheKindsCardsAndAWrongCardShowsTheReason()
	{
		using (var aServer = new GameServer())
		{
			EnterStore(aServer);
			Tap("Store/BuyPointBtn");
			Assert.True(Now(() => TBuyPointManager.Self?.mUI));
			// aCard(i) reads the text of card label i.
			Func<int, string> aCard = i => GameObject.Find(cAnchor + "MyCard/Card" + i).GetComponent<TextMesh>().text;
			Assert.Equal("50 → 75 diamonds", aCard(1));
			// DragonBtn changes the kind, so card 1 changes and card 4 is empty for that kind.
			Tap("MyCard/DragonBtn");
			Assert.Equal("150 → 240 diamonds", aCard(1));
			Assert.Equal("", aCard(4));

			// The card D0001 with a wrong password is refused, and the box shows 200404.
			GameObject.Find(cAnchor + "MyCard/CardID").GetComponent<UIInput>().text = "D0001";
			GameObject.Find(cAnchor + "MyCard/CardPass").GetComponent<UIInput>().text = "wrong";
			Tap("MyCard/OkBtn");
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(TUITextManager.Self.GetUIText(200404), GameObject.Find(cAnchor + "SystemFrame/Content").GetComponent<TextMesh>().text);
			Tap("SystemFrame/OkBtn");

			Tap("MainMenu/BackBtn");
			Assert.True(Now(() => TStoreManager.Self.mUI));
			// Back returns to the hub, and the buy point manager is freed before the store is
			// left.
			MGameSys.Self.StartCoroutine(TBuyPointManager.Free());
			LeaveStore();
		}
	}

	[Fact]
	public void MyCardAndAlipayPacksGoToTheirPaymentsWhichEndCancelled()
	{
		using (var aServer = new GameServer())
		{
			// The MyCard auth page of this server.
			typeof(MMyCardPayMgr).GetField("sMycardAuth", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, "http://127.0.0.1:" + aServer.mWebPort + "/mycard/auth");
			EnterStore(aServer);
			// The game's answers to the payments are only its logs.
			TextWriter aError = System.Console.Error;
			var aLog = new StringWriter();
			System.Console.SetError(aLog);
			try
			{
				// Row #3 of the MyCard list (after the info box) is its second pack; row #2 of Alipay's its first.
				foreach (var (aList, aRow, aEnd) in new[] { ("MyCardBtn", 3, "MyCard Result = PayCancel"), ("TaobaoBtn", 2, "Other Error : 6001") })
				{
					Tap("Store/" + aList);
					Assert.True(Now(() => TMyCardBuyManager.Self?.mUI));
					GameFixture.Tap(Nth("JewelStore/Frame/Frame(Clone)", aRow));
					Assert.True(GameFixture.RunUntil(() => aLog.ToString().Contains(aEnd)), aList);
					// After the cancelled end, no Connecting overlay or info box may remain.
					PlayerLoop.Run(0.5f);
					Assert.Null(GameObject.Find(cAnchor + "Connecting"));
					Assert.False(MInfoBox.Self.gameObject.activeSelf);
					Tap("MainMenu/BackBtn");
					Assert.True(Now(() => TStoreManager.Self.mUI));
				}
			}
			finally
			{
				System.Console.SetError(aError);
			}
			// The MyCard request's query carries the product name and amount 150, and the log
			// shows the server's auth code MC1.
			Assert.Contains("ProductName=168鑽石&Amount=150&", aLog.ToString());
			Assert.Contains("MyCard AuthCode = MC1", aLog.ToString());
			MGameSys.Self.StartCoroutine(TMyCardBuyManager.Free());
			LeaveStore();
		}
	}
}

/*
 * Runs the jewel store end to end against a local GameServer. Each test opens the store from the
 * lobby through the store hub, works its pack buttons and banners, then checks the UI, the saved
 * purchase code and the server's own player record. OpenJewelStore and Leave bracket every test.
 * Leave must run inside the server's using block, because it frees both store managers and returns
 * to the login screen, which is where the next test in the "Game" collection starts. Payment tests
 * point CSystem.WebServiceURL at the server's /receipt route and turn GoogleIAB.sTestPaid on, then
 * restore both before leaving.
 */
using System.Linq;
using Server;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// The shared "Game" collection keeps xUnit from running these tests in parallel with the other
/// classes, which drive the same static game objects.
/// </summary>
[Collection("Game")]
public class JewelStoreTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";

	/// <summary>
	/// The fixture parameter is only there so xUnit creates and shares the GameFixture; nothing is
	/// kept from it.
	/// </summary>
	public JewelStoreTests(GameFixture iGame) { }

	/// <summary>
	/// The player enters the lobby and opens the store hub, then its jewel store, which is built from Google's
	/// answer to the SKU query. Returns its pack buttons, in pack order.
	/// </summary>
	static MItem[] OpenJewelStore(GameServer iServer)
	{
		GameFixture.EnterLobby(iServer);
		GameFixture.Tap(GameObject.Find(cAnchor + "MainMenu/StoreBtn"));
		// The hub's JewelStoreBtn exists only once the hub has loaded, so the test waits for it
		// before tapping.
		Assert.True(GameFixture.RunUntil(() => GameObject.Find(cAnchor + "Store/JewelStoreBtn") != null));
		GameFixture.Tap(GameObject.Find(cAnchor + "Store/JewelStoreBtn"));
		// The store's manager, its UI and the main UI's current screen all have to agree before
		// the packs are read; otherwise the store could still be building.
		Assert.True(GameFixture.RunUntil(() => TJewelStoreManager.Self != null && TJewelStoreManager.Self.mUI != null &&
			TMainUIManger.Self.mUI.mNowUI == TJewelStoreManager.Self.mUI));
		// Passing true also collects deactivated packs, so hidden packs keep their place. Sorting
		// by mID puts pack 1 at index 0, so aPackAy[i] is always pack i + 1.
		return TJewelStoreManager.Self.mUI.GetComponentsInChildren<MItem>(true).OrderBy(x => x.mID).ToArray();
	}

	// Back to the store hub and the lobby, then to the login.
	static void Leave()
	{
		GameFixture.Tap(GameObject.Find(cAnchor + "MainMenu/BackBtn"));
		// After the first Back the hub is the current screen again and the jewel store is only
		// deactivated, which is why its manager can still be freed below.
		Assert.Equal(TStoreManager.Self.mUI, TMainUIManger.Self.mUI.mNowUI);
		Assert.False(TJewelStoreManager.Self.mUI.gameObject.activeSelf);
		GameFixture.Tap(GameObject.Find(cAnchor + "MainMenu/BackBtn"));
		// The store managers are freed by coroutines on MGameSys, and the socket is closed before
		// BackToLogin so the next test connects afresh.
		MGameSys.Self.StartCoroutine(TJewelStoreManager.Free());
		MGameSys.Self.StartCoroutine(TStoreManager.Free());
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}

	/// <summary>
	/// activeInHierarchy counts a child as hidden whenever any of its parents is hidden.
	/// </summary>
	static bool Shown(Component iObj, string iPath) { return iObj.transform.Find(iPath).gameObject.activeInHierarchy; }

	[Fact]
	public void PacksComeFromTheSkuQueryAndBannersAndFirstTopUpsGoOnceTheirPacksAreBought()
	{
		using (var aServer = new GameServer())
		{
			MItem[] aPackAy = OpenJewelStore(aServer);
			MJewelStoreUI aUI = TJewelStoreManager.Self.mUI;
			// There is one pack button per product identifier, so a count mismatch means the SKU
			// answer was not fully used.
			Assert.Equal(CSystem.productIdentifier.Length, aPackAy.Length);
			for (int i = 0; i < aPackAy.Length; i++)
			{
				Assert.Equal(i + 1, aPackAy[i].mID);
				Assert.Contains(CSystem.productIdentifier[i], aPackAy[i].transform.Find("Word_Jewel").GetComponent<TextMesh>().text);
				// The price is built from the pack number. For i = 2 (pack 3) the expected text is
				// Text(200146) followed by "$3.99".
				Assert.Equal(Text(200146) + "$" + (i + 1) + ".99", aPackAy[i].transform.Find("Word_Prize").GetComponent<TextMesh>().text);
			}
			// A new player: both banners offer packs 1 and 2, packs 5 to 7 their first top-up.
			Assert.True(Shown(aUI, "Frame/Frame_Banner") && Shown(aUI, "Frame/Frame_Banner2"));
			Assert.Equal(new[] { false, false, true, true, true, true, true }, aPackAy.Select(x => x.gameObject.activeSelf));
			Assert.Equal(new[] { false, false, false, false, true, true, true }, aPackAy.Select(x => Shown(x, "Word_Label_1")));

			// The first banner's pack and pack 5 bought, paid: at the next login the first banner has gone with
			// pack 5's first top-up.
			string aURL = CSystem.WebServiceURL;
			// The receipt check now goes to the server's /receipt route, and the original URL is
			// kept in aURL for restoring.
			CSystem.WebServiceURL = "http://127.0.0.1:" + aServer.mWebPort + "/receipt";
			GoogleIAB.sTestPaid = true;
			// The server will treat packs 1 and 5 as paid when their receipts are checked.
			aServer.mPaidJewels.UnionWith(new byte[] { 1, 5 });
			// The first banner's OkBtn buys pack 1, the pack that banner offers.
			GameFixture.Tap(aUI.transform.Find("Frame/Frame_Banner/OkBtn").gameObject);
			Assert.Equal(Text(200043), Message());
			// aPackAy[4] is pack 5, the first of the packs that carry a first top-up label.
			GameFixture.Tap(aPackAy[4].gameObject);
			Assert.Equal(Text(200043), Message());
			GoogleIAB.sTestPaid = false;
			CSystem.WebServiceURL = aURL;
			Leave();
			// The store is rebuilt on reopening, so aUI must be fetched again rather than reused
			// from before Leave.
			aPackAy = OpenJewelStore(aServer);
			aUI = TJewelStoreManager.Self.mUI;
			Assert.False(Shown(aUI, "Frame/Frame_Banner"));
			Assert.True(Shown(aUI, "Frame/Frame_Banner2"));
			// With pack 1 bought, the second banner still offers pack 2 at "2.99" in the 200606
			// wording.
			Assert.Equal(string.Format(Text(200606), "2.99"), aUI.transform.Find("Frame/Frame_Banner2/OkBtn/Word").GetComponent<TextMesh>().text);
			// With the first banner gone, pack 1's own button shows again; pack 2 stays hidden
			// behind the second banner.
			Assert.Equal(new[] { true, false, true, true, true, true, true }, aPackAy.Select(x => x.gameObject.activeSelf));
			Assert.Equal(new[] { false, false, false, false, false, true, true }, aPackAy.Select(x => Shown(x, "Word_Label_1")));

			Leave();
		}
	}

	[Fact]
	public void GooglePurchaseIsUnpaidWhenTheStoreOrTheReceiptCheckSaysSo()
	{
		using (var aServer = new GameServer())
		{
			MItem[] aPackAy = OpenJewelStore(aServer);
			uint aDiamond = GManData.mPlayer.KeepData.Diamond;
			string aURL = CSystem.WebServiceURL;
			CSystem.WebServiceURL = "http://127.0.0.1:" + aServer.mWebPort + "/receipt";

			// Google's stand-in answers unpaid.
			GameFixture.Tap(aPackAy[3].gameObject);
			// A refused purchase ends in the info box with 200058, and no Connecting overlay may
			// be left behind.
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(Text(200058), Message());
			Assert.Null(GameObject.Find(cAnchor + "Connecting"));

			// Google says paid, the receipt check (not marked paid) does not: kept to re-send, not consumed (the
			// test's consume still finds it).
			GoogleIAB.sTestPaid = true;
			GameFixture.Tap(aPackAy[3].gameObject);
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(Text(200058), Message());
			Assert.Equal(MJewelStoreUI.eAndroidBuyState.ProcessPurchaseFail, TJewelStoreManager.Self.mUI.mAndroidBuyState);
			// The purchase code stays in the saved TBuyCode file so it can be sent again later.
			Assert.Contains("jewel_04", XmlSaveLoad<TBuyCode>.LoadXml(TStoreKitManager.mPath).Code);
			Assert.Equal(aDiamond, GManData.mPlayer.KeepData.Diamond);
			// The server's player dictionary is also touched by its own threads, so it is read
			// under its lock; the diamonds are unchanged on both sides.
			lock (aServer.mPlayers) Assert.Equal(aDiamond, aServer.mPlayers["1u"].KeepData.Diamond);

			GoogleIAB.sTestPaid = false;
			// Consuming by hand moves the state to ComsumePurchaseComplete, which shows the
			// purchase was still pending. ClearCode then empties the saved code so later tests
			// start clean.
			GoogleIAB.consumeProduct("jewel_04");
			Assert.Equal(MJewelStoreUI.eAndroidBuyState.ComsumePurchaseComplete, TJewelStoreManager.Self.mUI.mAndroidBuyState);
			TStoreKitManager.ClearCode();
			CSystem.WebServiceURL = aURL;
			Leave();
		}
	}

	[Fact]
	public void PaidGooglePurchaseEndsWithTheServersDiamondsAndIsConsumedAfterTheCheck()
	{
		using (var aServer = new GameServer())
		{
			MItem[] aPackAy = OpenJewelStore(aServer);
			uint aDiamond = GManData.mPlayer.KeepData.Diamond;
			string aURL = CSystem.WebServiceURL;
			CSystem.WebServiceURL = "http://127.0.0.1:" + aServer.mWebPort + "/receipt";
			GoogleIAB.sTestPaid = true;
			// Only pack 3 is marked paid, and aPackAy[2] is pack 3.
			aServer.mPaidJewels.Add(3);

			GameFixture.Tap(aPackAy[2].gameObject);
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(Text(200043), Message());
			// Both the server and the client end with 530 more diamonds. The client's count must
			// match the server's, and the VIP level is 2 after this purchase.
			lock (aServer.mPlayers) Assert.Equal(aDiamond + 530, aServer.mPlayers["1u"].KeepData.Diamond);
			Assert.Equal(aDiamond + 530, GManData.mPlayer.KeepData.Diamond);
			Assert.Equal(2, GManData.mPlayer.KeepData.VIP);
			Assert.Equal(MJewelStoreUI.eAndroidBuyState.ComsumePurchaseComplete, TJewelStoreManager.Self.mUI.mAndroidBuyState);
			// After the receipt check passes, the purchase is consumed and the saved code is
			// emptied.
			Assert.Equal(string.Empty, XmlSaveLoad<TBuyCode>.LoadXml(TStoreKitManager.mPath).Code);

			GoogleIAB.sTestPaid = false;
			CSystem.WebServiceURL = aURL;
			Leave();
		}
	}
}

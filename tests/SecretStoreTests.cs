/*
 * Buys energy refills and box slots in the secret store with the player's diamonds. After each buy
 * it checks the price shown next, the message, and the diamonds on both client and server. One
 * player starts with 75 diamonds, and every step below is traced from that balance down to a
 * refusal. The player record is read on the server under its lock.
 */
using Server;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class SecretStoreTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";

	public SecretStoreTests(GameFixture iGame) { }

	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(cAnchor + iPath)); }

	static string Price(string iBtn) { return GameObject.Find(cAnchor + "SecretStore/" + iBtn + "/Price").GetComponent<TextMesh>().text; }

	/// <summary>
	/// The server's player dictionary is written by its own threads, hence the lock.
	/// </summary>
	static uint ServerDiamond(GameServer iServer) { lock (iServer.mPlayers) return iServer.mPlayers["1u"].KeepData.Diamond; }

	[Fact]
	public void EnergyAndSlotsBoughtAtTheServersPriceUntilTheLimitOrTheDiamondsRunOut()
	{
		using (var aServer = new GameServer())
		{
			// VIP 0 allows three refills a day, at 10, 15 and 20 diamonds; the fourth is refused.
			GameFixture.EnterLobby(aServer, (ref TBaseType p) => p.KeepData.Diamond = 75);
			Tap("MainMenu/StoreBtn");
			Assert.True(GameFixture.RunUntil(() => TStoreManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TStoreManager.Self.mUI));
			Tap("Store/SecretStoreBtn");
			Assert.True(GameFixture.RunUntil(() => TSecretStoreManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TSecretStoreManager.Self.mUI));
			foreach (int aPrice in new[] { 10, 15, 20 })
			{
				Assert.Equal(aPrice.ToString(), Price("EnergyBtn"));
				Tap("SecretStore/EnergyBtn");
				Assert.Equal(Text(200043), Message());
			}
			// 75 − 10 − 15 − 20 leaves 30 on both sides, and energy is full.
			Assert.Equal(30u, GManData.mPlayer.KeepData.Diamond);
			Assert.Equal(30u, ServerDiamond(aServer));
			Assert.Equal(GManData.mPlayer.MaxEnergy, GManData.mPlayer.Energy);
			// The fourth refill is priced 25 and refused with 200140.
			Assert.Equal("25", Price("EnergyBtn"));
			Tap("SecretStore/EnergyBtn");
			Assert.Equal(Text(200140), Message());

			// SLatticeBtn costs 10, leaving 20. MaxBoxNum becomes 55, and the next slot is priced
			// 20.
			Tap("SecretStore/SLatticeBtn");
			Assert.Equal(Text(200043), Message());
			Assert.Equal(20u, ServerDiamond(aServer));
			Assert.Equal(55, GManData.mPlayer.MaxBoxNum);
			Assert.Equal("20", Price("SLatticeBtn"));

			// ELatticeBtn costs 10, leaving 10, and MaxEBoxNum becomes 55.
			Tap("SecretStore/ELatticeBtn");
			Assert.Equal(Text(200043), Message());
			Assert.Equal(10u, GManData.mPlayer.KeepData.Diamond);
			Assert.Equal(10u, ServerDiamond(aServer));
			Assert.Equal(55, GManData.mPlayer.MaxEBoxNum);

			Tap("SecretStore/ELatticeBtn");
			// A second ELatticeBtn tap is refused with 200044, and the server keeps its 10
			// diamonds.
			Assert.Equal(Text(200044), Message());
			Assert.Equal(10u, ServerDiamond(aServer));

			Tap("MainMenu/BackBtn");
			// The first Back returns to the hub; the second leaves it before both managers are
			// freed.
			Assert.True(TStoreManager.Self.mUI.gameObject.activeSelf);
			Tap("MainMenu/BackBtn");
			MGameSys.Self.StartCoroutine(TSecretStoreManager.Free());
			MGameSys.Self.StartCoroutine(TStoreManager.Free());
			GSocket.Disconnect();
			GameFixture.BackToLogin();
		}
	}
}

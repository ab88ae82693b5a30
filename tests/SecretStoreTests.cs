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

	// The reply's message once it shows, which is then closed.
	static uint ServerDiamond(GameServer iServer) { lock (iServer.mPlayers) return iServer.mPlayers["1u"].KeepData.Diamond; }

	[Fact]
	public void EnergyAndSlotsBoughtAtTheServersPriceUntilTheLimitOrTheDiamondsRunOut()
	{
		using (var aServer = new GameServer())
		{
			// VIP 0 allows three refills a day, two are bought: one is left.
			TBaseType aPlayer = Messages.NewPlayer(7);
			aPlayer.KeepData.LoginGiftMark = 0;
			aPlayer.KeepData.Diamond = 50;
			aPlayer.BEC = 2;
			aPlayer.Energy = 0;
			lock (aServer.mPlayers) aServer.mPlayers["1u"] = aPlayer;
			GameFixture.EnterLobby(aServer);
			Tap("MainMenu/StoreBtn");
			Assert.True(GameFixture.RunUntil(() => TStoreManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TStoreManager.Self.mUI));
			Tap("Store/SecretStoreBtn");
			Assert.True(GameFixture.RunUntil(() => TSecretStoreManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TSecretStoreManager.Self.mUI));
			Assert.Equal("20", Price("EnergyBtn"));

			Tap("SecretStore/EnergyBtn");
			Assert.Equal(Text(200043), Message());
			Assert.Equal(30u, GManData.mPlayer.KeepData.Diamond);
			Assert.Equal(30u, ServerDiamond(aServer));
			Assert.Equal(GManData.mPlayer.MaxEnergy, GManData.mPlayer.Energy);
			Assert.Equal("25", Price("EnergyBtn"));
			Tap("SecretStore/EnergyBtn");
			Assert.Equal(Text(200140), Message());

			Tap("SecretStore/SLatticeBtn");
			Assert.Equal(Text(200043), Message());
			Assert.Equal(20u, ServerDiamond(aServer));
			Assert.Equal(55, GManData.mPlayer.MaxBoxNum);
			Assert.Equal("20", Price("SLatticeBtn"));

			Tap("SecretStore/ELatticeBtn");
			Assert.Equal(Text(200043), Message());
			Assert.Equal(10u, GManData.mPlayer.KeepData.Diamond);
			Assert.Equal(10u, ServerDiamond(aServer));
			Assert.Equal(55, GManData.mPlayer.MaxEBoxNum);

			Tap("SecretStore/ELatticeBtn");
			Assert.Equal(Text(200044), Message());
			Assert.Equal(10u, ServerDiamond(aServer));

			Tap("MainMenu/BackBtn");
			Assert.True(TStoreManager.Self.mUI.gameObject.activeSelf);
			Tap("MainMenu/BackBtn");
			MGameSys.Self.StartCoroutine(TSecretStoreManager.Free());
			MGameSys.Self.StartCoroutine(TStoreManager.Free());
			GSocket.Disconnect();
			GameFixture.BackToLogin();
		}
	}
}

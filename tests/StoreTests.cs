using Server;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class StoreTests
{
	public StoreTests(GameFixture iGame) { }

	/// <summary>
	/// Connects to the server and makes the client's player record the server's, after iSet changed it there.
	/// </summary>
	static void SignIn(GameServer iServer, System.Func<TBaseType, TBaseType> iSet)
	{
		GSocket.Disconnect();
		GSocket.SetIPPort("127.0.0.1", iServer.mPort);
		var aSession = new TSession();
		iServer.Save(aSession, iSet(iServer.Player(aSession)));
		GManData.mPlayer = new TBaseType();
		GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerDataKind.Player);
		Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.ManID != 0));
	}

	[Fact]
	public void EnergyBoughtWithDiamondsUntilTheDailyLimit()
	{
		using (var aServer = new GameServer())
		{
			SignIn(aServer, p => { p.KeepData.VIP = 2; p.BEC = 4; p.Energy = 0; return p; });

			GMsgStore.Send_StoreBuy_Msg(1, 0);

			Assert.NotNull(GameObject.Find("UIRoot/Camera/Anchor/Connecting"));
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.BEC == 5));
			Assert.Equal(50u - 30u, GManData.mPlayer.KeepData.Diamond);
			Assert.Equal(30, (int)GManData.mPlayer.Energy);
			Assert.Equal(Text(200043), Message());

			GManData.mPlayer.KeepData.Diamond = 0;
			GMsgStore.Send_StoreBuy_Msg(1, 0);
			Assert.Equal(Text(200140), Message());
			Assert.Null(GameObject.Find("UIRoot/Camera/Anchor/Connecting"));
			GSocket.Disconnect();
		}
	}

	[Fact]
	public void StoreChecksTheVIPReviveTariffAndShowsTheServersRefusal()
	{
		using (var aServer = new GameServer())
		{
			SignIn(aServer, p => { p.KeepData.Diamond = 0; return p; });

			GManData.mPlayer.KeepData.VIP = 3;
			GManData.mPlayer.KeepData.Diamond = 2;
			GMsgStore.Send_StoreBuy_Msg(9, 0);
			Assert.Equal(Text(200044), Message());
			GManData.mPlayer.KeepData.VIP = 2;
			GManData.mPlayer.KeepData.Diamond = 4;
			GMsgStore.Send_StoreBuy_Msg(9, 0);
			Assert.Equal(Text(200044), Message());

			GManData.mPlayer.KeepData.Diamond = 100;
			GMsgStore.Send_StoreBuy_Msg(3, 0);
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(Text(200044), Message());
			Assert.Equal(0, GManData.mPlayer.KeepData.BuyBoxNum);
			GSocket.Disconnect();
		}
	}

	[Fact]
	public void LoginGiftPaysTheNextGiftOnceItsTimeHasCome()
	{
		using (var aServer = new GameServer())
		{
			SignIn(aServer, p => p);

			GMsgStore.Send_LoginGift_Msg();
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.Money != 5000));
			Assert.Equal(5000 + MNoviceTeachUI.mLoginGift[0].Money, GManData.mPlayer.Money);
			Assert.Equal(50u + (uint)MNoviceTeachUI.mLoginGift[0].Diamond, GManData.mPlayer.KeepData.Diamond);
			Assert.Equal(0xFE, GManData.mPlayer.KeepData.LoginGiftMark);
			Assert.Equal(MNoviceTeachUI.mLoginGift[1].LoginMin * 60, (int)TActivityGiftTime.mSecond);

			TActivityGiftTime.mSecond = 0;
			GMsgStore.Send_LoginGift_Msg();
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(Text(200290), Message());
			Assert.InRange((int)TActivityGiftTime.mSecond, MNoviceTeachUI.mLoginGift[1].LoginMin * 60 - 2, MNoviceTeachUI.mLoginGift[1].LoginMin * 60);
			Assert.Equal(0xFE, GManData.mPlayer.KeepData.LoginGiftMark);
			GSocket.Disconnect();
		}
	}
}

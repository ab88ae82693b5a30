using System;
using Server;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class GiftTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";

	public GiftTests(GameFixture iGame) { }

	// The page's clock, as MNoviceTeachUI writes it.
	static string Clock(int iSecond) { return string.Format("00:{0:00}:{1:00}", iSecond / 60, iSecond % 60); }

	/// <summary>
	/// Account 1u logs in through the server list (the client's server clock set to now) and the teacher page
	/// comes down over the lobby; the welcome page, when one shows, is closed first.
	/// </summary>
	static MNoviceTeachUI EnterLobby()
	{
		MNoviceTeachUI aOld = TNoviceTeachManager.Self != null ? TNoviceTeachManager.Self.mUI : null;
		// Down in its place over the menu, where the page's slide ends.
		Func<bool> aPageDown = () => TNoviceTeachManager.Self != null && TNoviceTeachManager.Self.mUI != null &&
			TNoviceTeachManager.Self.mUI != aOld && TNoviceTeachManager.Self.mUI.transform.localPosition.y == -280f;
		GManData.mSeverTime = DateTime.Now;
		GMsgLogin.SetAccountPassword("1u", "u1");
		// Built again after a way back to the login (the server screen is in place once it has a parent).
		Assert.True(GameFixture.RunUntil(() => TServerManager.Self.mUI.transform.parent != null));
		TLoginManager.Self.mUI.LoginToSeverSelect();
		GameFixture.Tap(GameObject.Find(cAnchor + "ServerSelect/Sever0"));
		Assert.True(GameFixture.RunUntil(() => aPageDown() || GameObject.Find(cAnchor + "Welcome/OkBtn") != null));
		if (!aPageDown()) GameFixture.Tap(GameObject.Find(cAnchor + "Welcome/OkBtn"));
		Assert.True(GameFixture.RunUntil(aPageDown));
		Assert.False(MMainUI.mWordAy[0].gameObject.activeSelf);
		return TNoviceTeachManager.Self.mUI;
	}

	[Fact]
	public void LoginGiftCountsDownTheServerSaysWhenItIsEarlyThenTheClaimPaysAndTheNextTierWaits()
	{
		using (var aServer = new GameServer())
		{
			CSystem.sGamePort = aServer.mPort;
			GSocket.Disconnect();
			GSocket.SetIPPort("127.0.0.1", aServer.mPort);
			// The first gift is claimed; the second, two minutes after it, has one minute to go.
			TBaseType aPlayer = Messages.NewPlayer(7);
			aPlayer.KeepData.LoginGiftMark = 0xFE;
			DateTime aGiftTime = DateTime.Now.AddMinutes(-1);
			aPlayer.LoginGiftTime = aGiftTime;
			lock (aServer.mPlayers) aServer.mPlayers["1u"] = aPlayer;

			MNoviceTeachUI aPage = EnterLobby();
			PlayerLoop.Run(1f);
			Assert.True(GameFixture.RunUntil(() => aPage.mTeachText.text.Contains(Clock(TActivityGiftTime.mSecond) + Text(200275))));
			int aLeft = TActivityGiftTime.mSecond;
			Assert.InRange(aLeft, 50, 59);
			PlayerLoop.Run(3f);
			Assert.InRange(TActivityGiftTime.mSecond, aLeft - 3, aLeft - 2);
			Assert.Contains(Clock(TActivityGiftTime.mSecond) + Text(200275), aPage.mTeachText.text);

			// The game's clock runs ahead of the server's: the page says the gift is ready, the server says how
			// long it still is, and the page goes.
			PlayerLoop.Run(TActivityGiftTime.mSecond + 2);
			Assert.Contains(Text(200273), aPage.mTeachText.text);
			GameFixture.Tap(aPage.gameObject);
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			int aServerLeft = (int)Math.Ceiling((aGiftTime.AddMinutes(2) - DateTime.Now).TotalSeconds);
			Assert.Equal(Text(200290), Message());
			Assert.InRange(TActivityGiftTime.mSecond, aServerLeft - 1, aServerLeft + 1);
			Assert.Equal(0xFE, GManData.mPlayer.KeepData.LoginGiftMark);
			Assert.True(GameFixture.RunUntil(() => !aPage.gameObject.activeSelf));
			Assert.True(MMainUI.mWordAy[0].gameObject.activeSelf);

			// Its time has come on the server too: at the next login the page offers it, and a touch claims it.
			lock (aServer.mPlayers)
			{
				aPlayer = aServer.mPlayers["1u"];
				aPlayer.LoginGiftTime = DateTime.Now.AddMinutes(-3);
				aServer.mPlayers["1u"] = aPlayer;
			}
			GSocket.Disconnect();
			GameFixture.BackToLogin();
			aPage = EnterLobby();
			PlayerLoop.Run(1f);
			Assert.Contains(Text(200273), aPage.mTeachText.text);
			GameFixture.Tap(aPage.gameObject);
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.KeepData.LoginGiftMark == 0xFC));
			Assert.Equal(5000 + MNoviceTeachUI.mLoginGift[1].Money, GManData.mPlayer.Money);
			Assert.Equal(50u + (uint)MNoviceTeachUI.mLoginGift[1].Diamond, GManData.mPlayer.KeepData.Diamond);
			Assert.Equal(MNoviceTeachUI.mLoginGift[1].SMoney, GManData.mPlayer.SMoney);
			Assert.Equal(0xFC, aServer.mPlayers["1u"].KeepData.LoginGiftMark);
			Assert.InRange(TActivityGiftTime.mSecond, MNoviceTeachUI.mLoginGift[2].LoginMin * 60 - 1, MNoviceTeachUI.mLoginGift[2].LoginMin * 60);
			Assert.True(GameFixture.RunUntil(() => !aPage.gameObject.activeSelf));
			GSocket.Disconnect();
			GameFixture.BackToLogin();
			Assert.True(GameFixture.RunUntil(() => TServerManager.Self.mUI.transform.parent != null));
		}
	}
}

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

	// The teacher page of this login, down in its place over the menu, where its slide ends.
	static MNoviceTeachUI Page()
	{
		Assert.True(GameFixture.RunUntil(() => TNoviceTeachManager.Self?.mUI != null && TNoviceTeachManager.Self.mUI.transform.localPosition.y == -280f));
		Assert.False(MMainUI.mWordAy[0].gameObject.activeSelf);
		return TNoviceTeachManager.Self.mUI;
	}

	[Fact]
	public void LoginGiftsAreClaimedFromThePageWhichCountsDownToTheNextAndTheServerSaysWhenItIsEarly()
	{
		using (var aServer = new GameServer())
		{
			// A new player's first gift is ready at once: a touch on the page's welcome shows it, the next claims it,
			// and the second waits two minutes.
			GameFixture.EnterLobby(aServer);
			MNoviceTeachUI aPage = Page();
			PlayerLoop.Run(1f);
			GameFixture.Tap(aPage.gameObject);
			Assert.Contains(Text(200273), aPage.mTeachText.text);
			GameFixture.Tap(aPage.gameObject);
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.KeepData.LoginGiftMark == 0xFE));
			// The count ticks on its own second, which may fall right after the claim.
			int aWait = MNoviceTeachUI.mLoginGift[1].LoginMin * 60;
			Assert.InRange(TActivityGiftTime.mSecond, aWait - 1, aWait);

			// A minute later, at the next login, the second has one minute to go.
			TBaseType aPlayer;
			DateTime aGiftTime = DateTime.Now.AddMinutes(-1);
			lock (aServer.mPlayers)
			{
				aPlayer = aServer.mPlayers["1u"];
				aPlayer.LoginGiftTime = aGiftTime;
				aServer.mPlayers["1u"] = aPlayer;
			}
			GameFixture.EnterLobby(aServer);
			aPage = Page();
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
			GameFixture.EnterLobby(aServer);
			aPage = Page();
			PlayerLoop.Run(1f);
			Assert.Contains(Text(200273), aPage.mTeachText.text);
			GameFixture.Tap(aPage.gameObject);
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.KeepData.LoginGiftMark == 0xFC));
			TLoginGift[] aGiftAy = MNoviceTeachUI.mLoginGift;
			Assert.Equal(5000 + aGiftAy[0].Money + aGiftAy[1].Money, GManData.mPlayer.Money);
			Assert.Equal(50u + (uint)(aGiftAy[0].Diamond + aGiftAy[1].Diamond), GManData.mPlayer.KeepData.Diamond);
			Assert.Equal(aGiftAy[0].SMoney + aGiftAy[1].SMoney, GManData.mPlayer.SMoney);
			Assert.Equal(0xFC, aServer.mPlayers["1u"].KeepData.LoginGiftMark);
			Assert.InRange(TActivityGiftTime.mSecond, MNoviceTeachUI.mLoginGift[2].LoginMin * 60 - 1, MNoviceTeachUI.mLoginGift[2].LoginMin * 60);
			Assert.True(GameFixture.RunUntil(() => !aPage.gameObject.activeSelf));
			GSocket.Disconnect();
			GameFixture.BackToLogin();
			Assert.True(GameFixture.RunUntil(() => TServerManager.Self.mUI.transform.parent != null));
		}
	}
}

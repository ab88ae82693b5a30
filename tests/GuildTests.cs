using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class GuildTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";
	const string cContribute = "BuildingDetail/Frame/Frame/Frame_2", cUpgrade = "BuildingDetail/Frame/Frame/Frame_1";

	public GuildTests(GameFixture iGame) { }

	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(cAnchor + iPath)); }

	static string Text(string iPath) { return GameObject.Find(cAnchor + iPath).GetComponent<TextMesh>().text; }

	static string UIText(int iID) { return TUITextManager.Self.GetUIText(iID); }

	// The message box's content, closed with its OK button (which confirms a confirm box).
	static string Message()
	{
		if (!MInfoBox.Self.gameObject.activeSelf) return null;
		string aText = Text("SystemFrame/Content");
		Tap("SystemFrame/OkBtn");
		return aText;
	}

	static TBaseType ServerPlayer(GameServer iServer) { lock (iServer.mPlayers) return iServer.mPlayers["1u"]; }

	/// <summary>
	/// Logs player 7 in, goes to the guild map and opens building iKind from the guild's building menu.
	/// </summary>
	static void OpenBuilding(GameServer iServer, TBaseType iPlayer, eBuildingKind iKind)
	{
		lock (iServer.mPlayers) iServer.mPlayers["1u"] = iPlayer;
		GameFixture.EnterLobby(iServer);
		// The guild map builds the members known before it is entered (none here); the menu asks for the guild.
		GManData.GuildData.Member = new TMemberType[0];
		MGameSys.DoStartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Guild));
		Assert.True(GameFixture.RunUntil(() => TGuildMainManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TGuildMainManager.Self.mUI));
		Tap("MainGroup/BuildBtn");
		Assert.True(GameFixture.RunUntil(() => TGuildBuildMenuManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TGuildBuildMenuManager.Self.mUI));
		Assert.Equal(UIText(200987) + UIText(200162) + ":LV " + iPlayer.ATKLV, Text("BuildingMain/Building_1/Word"));
		Tap("BuildingMain/Building_" + (int)iKind);
		Assert.True(TMainUIManger.Self.mUI.mNowUI == TGuildBuildDevelopManager.Self.mUI);
	}

	static void Leave()
	{
		Tap("MainMenu/BackBtn");
		Assert.True(TMainUIManger.Self.mUI.mNowUI == TGuildBuildMenuManager.Self.mUI);
		Tap("MainMenu/BackBtn");
		Assert.True(TMainUIManger.Self.mUI.mNowUI == TGuildMainManager.Self.mUI);
		MGameSys.DoStartCoroutine(TGuildMainManager.Free());
		MGameSys.DoStartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Normal));
		PlayerLoop.Run(0.5f);
		GManData.GuildData = default(TGangDataType);
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}

	[Fact]
	public void ContributionChecksMoneyGranaryAndDiamondsThenRaisesProgressAndCountToTwenty()
	{
		using (var aServer = new GameServer())
		{
			// The weapon workshop at level 1 (800 to complete), one contribution left: the 20th costs 75 diamonds.
			TBaseType aPlayer = Messages.NewPlayer(7);
			aPlayer.ATKLV = 1;
			aPlayer.OrgBCount = 19;
			aPlayer.KeepData.Diamond = 100;
			OpenBuilding(aServer, aPlayer, eBuildingKind.Weapon);
			Assert.Equal(UIText(201012) + ":" + Guild.cStartGranary, Text("BuildingDetail/Pic/Word_2"));

			// Money first (the first contribution's 1000), then the own granary (100), then the diamonds.
			GManData.mPlayer.OrgBCount = 0;
			GManData.mPlayer.Money = 999;
			GManData.GuildData.Member[0].mAllGranary = 99;
			Tap(cContribute);
			Assert.Equal(UIText(200650), Message());
			GManData.mPlayer.Money = 5000;
			Tap(cContribute);
			Assert.Equal(UIText(201016), Message());
			GManData.GuildData.Member[0].mAllGranary = Guild.cStartGranary;
			GManData.mPlayer.OrgBCount = 19;
			GManData.mPlayer.KeepData.Diamond = 74;
			Tap(cContribute);
			Assert.Equal(UIText(200044), Message());

			GManData.mPlayer.KeepData.Diamond = 100;
			Tap(cContribute);
			Assert.Equal(string.Format(UIText(201024), 75, 100, UIText(200987)), Message());
			Assert.True(GameFixture.RunUntil(() => MInfoBox.Self.gameObject.activeSelf));
			Assert.Equal(UIText(201025), Message());
			Assert.Equal(20, GManData.mPlayer.OrgBCount);
			Assert.Equal(100, MGuildBuildDevelopUI.mWeaponExp);
			Assert.Equal(25u, GManData.mPlayer.KeepData.Diamond);
			Assert.Equal(Guild.cStartGranary - 100, GManData.GuildData.Member[0].mAllGranary);
			Assert.Contains("12.50%", Text("BuildingDetail/Pic/Word_3"));
			Assert.Equal(20, ServerPlayer(aServer).OrgBCount);
			Assert.Equal(100, aServer.mGuild.mExp[(int)eBuildingKind.Weapon]);

			// Twenty made: no more.
			Tap(cContribute);
			Assert.Equal(UIText(201015), Message());
			Leave();
		}
	}

	[Fact]
	public void UpgradeNeedsTheChairmanFullProgressAGuildAboveItAndTheGuildGranaryItShows()
	{
		using (var aServer = new GameServer())
		{
			// The pharmacy at level 2, complete (1200); its upgrade costs 3000 of the guild's 2000 granary.
			TBaseType aPlayer = Messages.NewPlayer(7);
			aPlayer.HPLV = 2;
			lock (aServer.mGuild)
			{
				aServer.mGuild.mChairManID = 99;
				aServer.mGuild.mGranary = 2000;
				aServer.mGuild.mExp[(int)eBuildingKind.Pharmacy] = 1200;
			}
			OpenBuilding(aServer, aPlayer, eBuildingKind.Pharmacy);
			Tap(cUpgrade);
			Assert.Equal(UIText(200817), Message());

			lock (aServer.mGuild) aServer.mGuild.mChairManID = 7;
			GManData.GuildData.ChairManID = 7;
			MGuildBuildDevelopUI.mPharmacyExp = 1199;
			Tap(cUpgrade);
			Assert.Equal(UIText(201021), Message());
			MGuildBuildDevelopUI.mPharmacyExp = 1200;
			GManData.GuildData.LV = 2;
			Tap(cUpgrade);
			Assert.Equal(UIText(201057), Message());
			GManData.GuildData.LV = 3;
			// 2000 covers the progress column (1200) but not the price shown (3000).
			Assert.Equal(string.Format(UIText(201003), 3000), Text("BuildingDetail/Frame/Frame/Frame_1/Word_2"));
			Tap(cUpgrade);
			Assert.Equal(UIText(201020), Message());

			lock (aServer.mGuild) aServer.mGuild.mGranary = 5000;
			GManData.GuildData.Granary = 5000;
			Tap(cUpgrade);
			Assert.Equal(string.Format(UIText(201022), 3000, UIText(200989)), Message());
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.HPLV == 3));
			Assert.Equal(3, ServerPlayer(aServer).HPLV);
			Assert.Equal(2000, GManData.GuildData.Granary);
			Assert.Equal(0, MGuildBuildDevelopUI.mPharmacyExp);
			Assert.Equal(UIText(200989) + UIText(200162) + ":LV 3", Text("BuildingDetail/Pic/Word_1"));
			Leave();
		}
	}
}

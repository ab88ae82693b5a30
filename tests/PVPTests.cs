using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class PVPTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";
	const string cMenu = cAnchor + "MainMenu/";

	public PVPTests(GameFixture iGame) { }

	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(iPath)); }

	static TBaseType Saved(GameServer iServer)
	{
		lock (iServer.mPlayers) return iServer.mPlayers["1u"];
	}

	// Enters the lobby with two soldiers (the lord leads attack team 1, the second soldier team 2) and opens
	// the PVP team screen from the soldier menu.
	static MPVPTeamBuild OpenTeamBuild(GameServer iServer)
	{
		TBaseType aPlayer = Messages.NewPlayer(7);
		aPlayer.ItemAy = new[] { aPlayer.ItemAy[0], new TSaveItem(true) { ID = aPlayer.ItemAy[0].ID } };
		aPlayer.PvPTeam2 = new ushort[] { 2, 0, 0, 0, 0 };
		aPlayer.PvPTeam3 = new ushort[] { 1, 0, 0, 0, 0 };
		aPlayer.DBattleTeam = new ushort[10];
		lock (iServer.mPlayers) iServer.mPlayers["1u"] = aPlayer;
		GameFixture.EnterLobby(iServer);
		Tap(cMenu + "SoldierBtn");
		return ReopenTeamBuild();
	}

	// The soldier menu's team button.
	static MPVPTeamBuild ReopenTeamBuild()
	{
		Tap(cMenu + "SoldierMenu/PVPTeamBuildBtn");
		Assert.True(GameFixture.RunUntil(() => TPVPTeamBuildManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TPVPTeamBuildManager.Self.mUI));
		PlayerLoop.Run(0.5f);
		return TPVPTeamBuildManager.Self.mUI;
	}

	// The soldier list's whole-team answer (zero-based soldiers) for the team shown, then back to the team screen.
	static void PickTeam(MPVPTeamBuild iUI, params int[] iIdxAy)
	{
		iUI.ChangeTeamData(iIdxAy);
		iUI.SoldierListToPVPTeamBuild();
		PlayerLoop.Run(0.3f);
	}

	// The top bar's back button, to the soldier menu.
	static void Back()
	{
		Tap(cMenu + "BackBtn");
		PlayerLoop.Run(0.5f);
	}

	static void Leave()
	{
		TMainUIManger.Self.mUI.ToLobby();
		MGameSys.Self.StartCoroutine(TPVPTeamBuildManager.Free());
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}

	[Fact]
	public void AnAttackTeamChangedOnTheSoldierMenusTeamScreenIsSavedOnTheServer()
	{
		using (var aServer = new GameServer())
		{
			MPVPTeamBuild aUI = OpenTeamBuild(aServer);
			PickTeam(aUI, 1, 0);
			Back();
			Assert.True(GameFixture.RunUntil(() => Saved(aServer).PvPTeam[1] == 1));
			Assert.Equal(new ushort[] { 2, 1, 0, 0, 0 }, Saved(aServer).PvPTeam);
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.PvPTeam[0] == 2));
			Assert.True(TSoldierMenuManager.Self.mObj.transform.Find("SoldierMenu").gameObject.activeSelf);
			Leave();
		}
	}

	[Fact]
	public void LeavingWithAnEmptyAttackTeamIsRefused()
	{
		using (var aServer = new GameServer())
		{
			MPVPTeamBuild aUI = OpenTeamBuild(aServer);
			PickTeam(aUI);
			Back();
			Assert.True(MInfoBox.Self.gameObject.activeSelf);
			Assert.Equal(TUITextManager.Self.GetUIText(200128), GameObject.Find(cAnchor + "SystemFrame/Content").GetComponent<TextMesh>().text);
			Tap(cAnchor + "SystemFrame/OkBtn");
			Assert.Same(aUI, TMainUIManger.Self.mUI.mNowUI);
			Assert.Equal(new ushort[] { 1, 0, 0, 0, 0 }, Saved(aServer).PvPTeam);
			Leave();
		}
	}

	[Fact]
	public void ATeamTheServerRefusedIsRolledBackAndLaterEditsAreStillSent()
	{
		using (var aServer = new GameServer())
		{
			MPVPTeamBuild aUI = OpenTeamBuild(aServer);
			// Soldier 6 is not in the store: refused, the team screen rolls the team back.
			PickTeam(aUI, 5);
			Back();
			PlayerLoop.Run(0.5f);
			Assert.Equal(new ushort[] { 1, 0, 0, 0, 0 }, GManData.mPlayer.PvPTeam);
			ReopenTeamBuild();
			PickTeam(aUI, 1);
			Back();
			Assert.True(GameFixture.RunUntil(() => Saved(aServer).PvPTeam[0] == 2));
			Assert.Equal(new ushort[] { 2, 0, 0, 0, 0 }, GManData.mPlayer.PvPTeam);
			Leave();
		}
	}

	[Fact]
	public void TheGuildBossTeamIsEditedAndTheScreenGoesBackToTheBoss()
	{
		using (var aServer = new GameServer())
		{
			OpenTeamBuild(aServer);
			TMainUIManger.Self.mUI.ToLobby();
			// The guild's boss entry (the guild's chairman): the boss map and its screen.
			GManData.GuildData.Member = new[] { new TMemberType { mManID = (int)GManData.mPlayer.ManID, mPost = 1 } };
			GMsgPVP.Send_GuildBoss_Msg(2);
			Assert.True(GameFixture.RunUntil(() => MGuildBossUI.Self != null && MGuildBossUI.Self.gameObject.activeSelf));
			PlayerLoop.Run(0.5f);
			GameFixture.Tap(MGuildBossUI.Self.FindChild("TeamBuildBth").gameObject);
			Assert.True(GameFixture.RunUntil(() => TMainUIManger.Self.mUI.mNowUI == TPVPTeamBuildManager.Self.mUI));
			PlayerLoop.Run(0.5f);
			MPVPTeamBuild aUI = TPVPTeamBuildManager.Self.mUI;
			PickTeam(aUI, 0, 1);
			Back();
			Assert.True(GameFixture.RunUntil(() => Saved(aServer).PvPTeam[1] == 2));
			Assert.False(aUI.gameObject.activeSelf);
			Assert.True(MGuildBossUI.Self.gameObject.activeSelf);
			GSocket.Disconnect();
			MGameSys.Self.StartCoroutine(TPVPTeamBuildManager.Free());
			GameFixture.BackToLogin();
			GManData.GuildData = default(TGangDataType);
		}
	}
}

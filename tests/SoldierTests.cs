/*
 * Tests the soldier list and a soldier's tool screen. OpenSoldierList adds the given soldiers
 * after the new player's lord, sets the equipment, enters the lobby and opens the list, so list
 * cell 0 always holds the lord. OpenSoldier taps a cell and waits for the tool screen. The shown
 * HP, heal, element attacks and cost are compared with the server's data. Putting on equipment,
 * removing it all, the filter, and the soul, tool upgrade and draw screens are also driven. Leave
 * returns to the lobby and frees every manager a test opened.
 */
using System;
using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class SoldierTests
{
	const string cMenu = "UIRoot/Camera/Anchor/MainMenu/";

	public SoldierTests(GameFixture iGame) { }

	/// <summary>
	/// This Tap takes a full path, unlike the cMenu-relative paths elsewhere.
	/// </summary>
	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(iPath)); }

	/// <summary>
	/// EquipAy values are 1-based positions in the player's EItemAy, and 0 means an empty slot.
	/// More equipment values than EquipAy holds would throw.
	/// </summary>
	static TSaveItem Soldier(ushort iID, params ushort[] iEquipAy)
	{
		var aItem = new TSaveItem(true) { ID = iID };
		for (int i = 0; i < iEquipAy.Length; i++) aItem.EquipAy[i] = iEquipAy[i];
		return aItem;
	}

	// Enters the lobby as a new player given the soldiers (after his lord) and the equipment, and opens the
	// soldier list.
	static void OpenSoldierList(GameServer iServer, TSaveItem[] iItemAy, TSaveEItem[] iEItemAy)
	{
		GameFixture.EnterLobby(iServer, (ref TBaseType ioPlayer) =>
		{
			// The given soldiers go after the existing ItemAy, so the lord stays first. EItemAy is
			// replaced outright, and may be null.
			ioPlayer.ItemAy = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(ioPlayer.ItemAy, iItemAy));
			ioPlayer.EItemAy = iEItemAy;
		});
		ShowSoldierList();
	}

	static void ShowSoldierList()
	{
		Tap(cMenu + "SoldierBtn");
		Tap(cMenu + "SoldierMenu/SoldierListBtn");
		Assert.True(GameFixture.RunUntil(() => TSoldierListManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TSoldierListManager.Self.mUI));
		// The short run lets the list fill its cards before they are read.
		PlayerLoop.Run(0.5f);
	}

	static MSoldierTool OpenSoldier(int iCell)
	{
		GameFixture.Tap(TSoldierListManager.Self.mUI.FindChild("Content/Soldier" + iCell).gameObject);
		Assert.True(GameFixture.RunUntil(() => TSoldierToolManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TSoldierToolManager.Self.mUI && TSoldierToolManager.Self.mUI.gameObject.activeSelf));
		PlayerLoop.Run(0.3f);
		return TSoldierToolManager.Self.mUI;
	}

	static string Text(MBaseUI iUI, string iPath) { return iUI.GetComponent<TextMesh>(iPath).text; }

	/// <summary>
	/// Extra managers passed in are freed alongside the tool, list and tool list managers that
	/// every test uses.
	/// </summary>
	static void Leave(params System.Collections.IEnumerator[] iFreeAy)
	{
		TMainUIManger.Self.mUI.ToLobby();
		foreach (var aFree in iFreeAy) MGameSys.Self.StartCoroutine(aFree);
		MGameSys.Self.StartCoroutine(TSoldierToolManager.Free());
		MGameSys.Self.StartCoroutine(TSoldierListManager.Free());
		MGameSys.Self.StartCoroutine(TToolListManager.Free());
		GSocket.Disconnect();
		GameFixture.BackToLogin();
	}

	[Fact]
	public void ANewPlayersLordHasHisPictureOnTheListAndHisNameAndStatsOnHisCard()
	{
		using (var aServer = new GameServer())
		{
			OpenSoldierList(aServer, new TSaveItem[0], null);
			Transform aCard = TSoldierListManager.Self.mUI.FindChild("Content/Soldier0/SoldierFrame_1");
			Assert.True(aCard.FindChild("Soldier").gameObject.activeSelf);
			// The lord's list card shows its picture, and the sprite name is "Soldier9".
			Assert.Equal("Soldier9", aCard.GetComponent<UISprite>("Soldier").spriteName);
			// Liu Bei at level 1: his base HP, heal and (wood) attack.
			MSoldierTool aUI = OpenSoldier(0);
			Assert.Equal(GameFixture.Text(13).ToHtmlColor("#FFFF99"), Text(aUI, "Frame/Word_Name"));
			// The HP is wrapped in the FFFF99 color markup, matching the name.
			Assert.Equal("[FFFF99]400[-]", Text(aUI, "Frame/Word_TotalHp_Num"));
			Assert.Equal("50", Text(aUI, "Frame/Word_Heart_Num"));
			Assert.Equal("120", Text(aUI, "Frame/Word_Green_Num"));

			// Back to the lobby, a soldier drawn with the new player's diamonds: the list opened again holds him.
			for (int i = 0; i < 3; i++) Tap(cMenu + "BackBtn");
			Tap(cMenu + "KachaBtn");
			Assert.True(GameFixture.RunUntil(() => TKachaLobbyManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TKachaLobbyManager.Self.mUI));
			// KachaBtn_4 draws a soldier, so ItemAy grows from the lord alone to 2.
			Tap("UIRoot/Camera/Anchor/KachaLobby/KachaBtn_4");
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.ItemAy.Length == 2));
			Tap(cMenu + "BackBtn");
			ShowSoldierList();
			// The list then counts "2/50", and cell 1 holds item index 1.
			Assert.Equal("2/50", Text(TSoldierListManager.Self.mUI, "BoxNum"));
			Assert.Equal(1, TSoldierListManager.Self.mUI.FindChild("Content/Soldier1").GetComponent<MItem>().mIdx);
			Leave(TKachaLobbyManager.Free());
		}
	}

	[Fact]
	public void ASoldierOpenedFromTheListShowsItsCardSlotsTotalsAndSkills()
	{
		using (var aServer = new GameServer())
		{
			// Water soldier 1003 at level 1 with the fire sword 2004 and the armour 2002, after the lord.
			OpenSoldierList(aServer, new[] { Soldier(1003, 1, 2) },
				new[] { new TSaveEItem { ID = 2004, Mark = 1 }, new TSaveEItem { ID = 2002, Mark = 1 } });
			MSoldierTool aUI = OpenSoldier(1);

			Assert.Equal("Soldier1003", aUI.GetComponent<UISprite>("Soldier/SoldierFrame_1/Soldier").spriteName);
			// All four tool slots of the tool screen hold a card.
			for (int i = 0; i < 4; i++) Assert.NotNull(aUI.FindChild("Tool" + i + "/SoldierFrame_1"));
			Assert.Equal("[FFFF99]500[-]", Text(aUI, "Frame/Word_TotalHp_Num"));	// 300 + armour 200
			Assert.Equal("90", Text(aUI, "Frame/Word_Heart_Num"));
			// Water 60 and fire 100 come from the soldier and the fire sword, and green is 0.
			Assert.Equal("60", Text(aUI, "Frame/Word_Water_Num"));
			Assert.Equal("100", Text(aUI, "Frame/Word_Fire_Num"));
			Assert.Equal("0", Text(aUI, "Frame/Word_Green_Num"));
			Assert.Equal("Cost:5", Text(aUI, "Frame/Word_Cost"));
			Assert.Contains("Healing Wind", Text(aUI, "Frame/Word_Title_LeaderSkill_2"));
			Assert.NotEqual("None", Text(aUI, "Frame/Word_Info_2"));
			Leave();
		}
	}

	[Fact]
	public void AWeaponPutOnFromTheToolListAndRemoveAllUpdateTheSoldierAndTotals()
	{
		using (var aServer = new GameServer())
		{
			// The armour (slot 3) is worn; the swords 2004 (100) and 2001 (dark, 120) are free.
			OpenSoldierList(aServer, new[] { Soldier(1003, 0, 3) },
				new[] { new TSaveEItem { ID = 2004 }, new TSaveEItem { ID = 2001 }, new TSaveEItem { ID = 2002, Mark = 1 } });
			MSoldierTool aUI = OpenSoldier(1);

			// Tool0 opens the tool list for that slot.
			GameFixture.Tap(aUI.FindChild("Tool0").gameObject);
			MToolListUI aList = TToolListManager.Self.mUI;
			Assert.True(GameFixture.RunUntil(() => TMainUIManger.Self.mUI.mNowUI == aList));
			PlayerLoop.Run(0.3f);
			// Only the two free swords are listed, so Item2 is empty. Item0 is the dark sword
			// 2001, at EItemAy position 2.
			Assert.Equal("", Text(aList, "Content/Item2"));	// weapons only, the strongest first
			GameFixture.Tap(aList.FindChild("Content/Item0").gameObject);
			// The test waits for the tool screen to be current again, for dark to read 120, and
			// for RightBtn to appear.
			Assert.True(GameFixture.RunUntil(() => TMainUIManger.Self.mUI.mNowUI == aUI && Text(aUI, "Frame/Word_Dark_Num") == "120" && GameObject.Find(cMenu + "RightBtn") != null));
			// Slot 0 now holds 2, and EItemAy[1] has mark bit 0 set; the server stores the same
			// value.
			Assert.Equal(2, GManData.mPlayer.ItemAy[1].EquipAy[0]);
			Assert.True(GMark.Is(GManData.mPlayer.EItemAy[1].Mark, 0));
			lock (aServer.mPlayers) Assert.Equal(2, aServer.mPlayers["1u"].ItemAy[1].EquipAy[0]);

			// Two take-offs: the soldier is cleared after the second reply.
			Tap(cMenu + "RightBtn");
			// The test waits for slot 1 to clear and dark to reach 0. HP drops to the soldier's
			// base 300, and both marks are cleared.
			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.ItemAy[1].EquipAy[1] == 0 && Text(aUI, "Frame/Word_Dark_Num") == "0"));
			Assert.Equal(0, GManData.mPlayer.ItemAy[1].EquipAy[0]);
			Assert.Equal("[FFFF99]300[-]", Text(aUI, "Frame/Word_TotalHp_Num"));
			Assert.False(GMark.Is(GManData.mPlayer.EItemAy[1].Mark, 0) || GMark.Is(GManData.mPlayer.EItemAy[2].Mark, 0));
			// The server's soldier ends with all three slots zero.
			lock (aServer.mPlayers) Assert.Equal(new ushort[3], aServer.mPlayers["1u"].ItemAy[1].EquipAy);
			Leave();
		}
	}

	[Fact]
	public void TheFilterPicksAnElementAndTheSoulListAndToolUpgradeOpenFromTheMenu()
	{
		using (var aServer = new GameServer())
		{
			// The list holds the lord, 1001 and 1003, so cells 0 to 2 are all active.
			OpenSoldierList(aServer, new[] { Soldier(1001), Soldier(1003) }, new[] { new TSaveEItem { ID = 2004 } });
			MSoldierListUI aList = TSoldierListManager.Self.mUI;
			Assert.True(aList.FindChild("Content/Soldier2").gameObject.activeSelf);

			GameFixture.Tap(aList.FindChild("FilterBtn").gameObject);
			Assert.True(GameFixture.RunUntil(() => TSoldierFilterManager.Self?.mUI != null && TSoldierFilterManager.Self.mUI.gameObject.activeSelf));
			PlayerLoop.Run(0.3f);
			GameFixture.Tap(TSoldierFilterManager.Self.mUI.FindChild("Filter3").gameObject);
			// Filter3 hides cell 1 and closes the filter, and cell 0 now holds item index 2, the
			// 1003 soldier.
			Assert.True(GameFixture.RunUntil(() => !aList.FindChild("Content/Soldier1").gameObject.activeSelf));
			Assert.Equal(2, aList.FindChild("Content/Soldier0").GetComponent<MItem>().mIdx);
			Assert.False(TSoldierFilterManager.Self.mUI.gameObject.activeSelf);

			Tap(cMenu + "BackBtn");
			Tap(cMenu + "SoldierMenu/SoulListBtn");
			Assert.True(GameFixture.RunUntil(() => TSoulListManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TSoulListManager.Self.mUI));
			PlayerLoop.Run(0.2f);
			// The first soul reads Text(401001) followed by " LV1".
			Assert.Equal(TUITextManager.Self.GetUIText(401001) + " LV1", Text(TSoulListManager.Self.mUI, "Content/Soul1"));

			Tap(cMenu + "BackBtn");
			Tap(cMenu + "SoldierMenu/ToolUpgradeBtn");
			Assert.True(GameFixture.RunUntil(() => TToolUpgradeManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TToolUpgradeManager.Self.mUI));
			MToolUpgradeUI aUp = TToolUpgradeManager.Self.mUI;
			// The tool upgrade screen shows the sword 2004's attack 100, the next value 110 and
			// the cost 500.
			Assert.Equal("100", Text(aUp, "NowNum"));
			Assert.Equal("110", Text(aUp, "NextNum"));	// refine level 1 adds 10 to attack
			Assert.Equal("Cost:500", Text(aUp, "CostNum"));
			Leave(TSoldierFilterManager.Free(), TSoulListManager.Free(), TToolUpgradeManager.Free());
		}
	}

	[Fact]
	public void ACardWithBonusFlashesItsPlusAndAMissingPictureKeyShowsTheBlankCard()
	{
		using (var aServer = new GameServer())
		{
			TSaveItem aBonus = Soldier(1001);
			// These values make the list card show "+2" on Strenth and "@3" on Bonus, in the color
			// 0, 191/255, 1.
			aBonus.Lv = 5; aBonus.EMK = 3; aBonus.HpBonus = 2; aBonus.AtkBonus = 1;
			OpenSoldierList(aServer, new[] { aBonus, Soldier(9001) }, new TSaveEItem[0]);
			Transform aCard = TSoldierListManager.Self.mUI.FindChild("Content/Soldier0/SoldierFrame_1");
			UILabel aPlus = aCard.GetComponent<UILabel>("Strenth"), aAt = aCard.GetComponent<UILabel>("Bonus");
			Assert.Equal("+2", aPlus.text);
			Assert.Equal("@3", aAt.text);
			Assert.Equal((0f, 191f / 255f, 1f), (aAt.color.r, aAt.color.g, aAt.color.b));
			// Each label's alpha rises above 0.5 at some point while it flashes.
			Assert.True(GameFixture.RunUntil(() => aPlus.alpha > 0.5f));
			Assert.True(GameFixture.RunUntil(() => aAt.alpha > 0.5f));

			// 9001 (after the lord, both level 1) has no picture key: the blank card, no soldier picture.
			Transform aBlank = TSoldierListManager.Self.mUI.FindChild("Content/Soldier2/SoldierFrame_1");
			// Cell 2 is 9001, because the lord and the bonus soldier come first. Its card uses
			// FrameSilver and hides the soldier picture.
			Assert.Equal("FrameSilver", aBlank.GetComponent<UISprite>("Frame").spriteName);
			Assert.False(aBlank.FindChild("Soldier").gameObject.activeSelf);
			Leave();
		}
	}
}

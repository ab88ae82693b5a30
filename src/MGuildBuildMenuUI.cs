using UnityEngine;

/// <summary>
/// The guild building menu: one button per building (Building_1 weapon, Building_2 pharmacy, Building_3 military,
/// Building_4 wine, by eBuildingKind) with its name and level (Word); a button opens that building's screen,
/// which comes back through ToGuildBuildMenu. The back button returns to the guild main screen.
/// </summary>
public class MGuildBuildMenuUI : MBaseUI
{
	// Texts: the menu's title; the buildings' names and the level word, as the building screen shows them.
	private const int cTitleTextID = 200986, cLvTextID = 200162;
	private static readonly int[] cNameTextAy = { 0, 200987, 200989, 200990, 200988 };

	public void Init()
	{
		for (int i = (int)eBuildingKind.Weapon; i <= (int)eBuildingKind.Wine; i++)
			SetBtn("Building_" + i, "BuildingBtnEvent").AddComponent<MItem>().mID = i;
	}

	/// <summary>
	/// Shows the menu with the buildings' levels of now.
	/// </summary>
	public void ToGuildBuildMenu()
	{
		for (int i = (int)eBuildingKind.Weapon; i <= (int)eBuildingKind.Wine; i++)
			GetComponent<TextMesh>("Building_" + i + "/Word").text = TUITextManager.Self.GetUIText(cNameTextAy[i]) + TUITextManager.Self.GetUIText(cLvTextID)
				+ ":LV " + GManData.GetGuildBuildingLv((eBuildingKind)i);
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("GuildBuildMenuToGuildMain", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	/// <summary>
	/// The building screen starts its model only on an active object, so it is made active before it opens.
	/// </summary>
	private void BuildingBtnEvent(GameObject iObj)
	{
		UnShow();
		MGuildBuildDevelopUI aUI = TGuildBuildDevelopManager.Self.mUI;
		aUI.SetNowBuilding((eBuildingKind)iObj.GetComponent<MItem>().mID);
		aUI.gameObject.SetActive(true);
		aUI.ToGuildBuildDevelop();
	}

	/// <summary>
	/// The guild main screen is made active first: an inactive object takes no message.
	/// </summary>
	private void GuildBuildMenuToGuildMain()
	{
		UnShow();
		TGuildMainManager.Self.mUI.gameObject.SetActive(true);
		TMainUIManger.Self.mUI.RetrunBack(TGuildMainManager.Self.mUI.gameObject, "ShowGuildMainUI");
	}
}

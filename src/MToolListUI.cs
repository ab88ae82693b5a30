using System.Collections;
using UnityEngine;

/// <summary>
/// The equipment list: one line per equipment slot owned (Content/Item0, Item1, ...), showing the name of the
/// equipment held in it, and the box counter (equipment held against slots owned). Opened from the soldier
/// menu, its back button returns there.
/// </summary>
public class MToolListUI : MBaseUI
{
	private const int cTitleTextID = 10186;
	// Lines drawn per frame when the content is rebuilt.
	private const int cLinesPerFrame = 10;

	private TextMesh mBoxNum;

	public void Init()
	{
		mBoxNum = GetComponent<TextMesh>("BoxNum");
		MGameSys.DoStartCoroutine(ReSetContent());
	}

	/// <summary>
	/// Rebuilds the lines for the slots now owned (e.g. after more were bought) and redraws the counter.
	/// </summary>
	public IEnumerator ReSetContent()
	{
		mBoxNum.text = GManData.mNowEItemNum + "/" + GManData.mMaxEItemNum;
		TSaveEItem[] aItemAy = GManData.mPlayer.EItemAy;
		for (int i = 0; i < GManData.mMaxEItemNum; i++)
		{
			TextMesh aLine = GetComponent<TextMesh>("Content/Item" + i);
			bool aHeld = aItemAy != null && i < aItemAy.Length && aItemAy[i].ID != 0;
			aLine.text = aHeld ? EquipName(aItemAy[i].ID) : string.Empty;
			if ((i + 1) % cLinesPerFrame == 0)
				yield return null;
		}
	}

	public void SoldierMenuToToolList()
	{
		Show();
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("ToolListToSoldierMenu", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	private void ToolListToSoldierMenu()
	{
		UnShow();
		TSoldierMenuManager.Self.mObj.SetActive(true);
		TMainUIManger.Self.mUI.RetrunBack(TSoldierMenuManager.Self.mObj, "SoldierListToSoldierMenu");
	}

	private static string EquipName(ushort iID)
	{
		if (TEquip.Self == null || !TEquip.Self.mData.IsHave(iID))
			return iID.ToString();
		return TUITextManager.Self.GetUIText(TEquip.Self.mData.FindData(iID).NameID);
	}
}

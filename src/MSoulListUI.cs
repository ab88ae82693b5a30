using System.Collections;
using UnityEngine;

/// <summary>
/// The soul list, opened from the soldier menu: a line per soldier held (Content/Soul0, 1, ...) with its name
/// and level, and the box counter. Its back button returns to the soldier menu.
/// </summary>
public class MSoulListUI : MBaseUI
{
	// Texts: the list's title.
	private const int cTitleTextID = 10187;

	private TextMesh mBoxNum;

	public IEnumerator Init()
	{
		mBoxNum = GetComponent<TextMesh>("BoxNum");
		yield return MGameSys.DoStartCoroutine(ReSetContent());
	}

	/// <summary>
	/// Redraws the lines and the counter for the soldiers held now.
	/// </summary>
	public IEnumerator ReSetContent()
	{
		mBoxNum.text = GManData.mNowItemNum + "/" + GManData.mMaxItemNum;
		TSaveItem[] aItemAy = GManData.mPlayer.ItemAy ?? new TSaveItem[0];
		for (int i = 0; i < GManData.mMaxItemNum; i++)
		{
			TextMesh aLine = GetComponent<TextMesh>("Content/Soul" + i);
			aLine.text = i < aItemAy.Length
				? TUITextManager.Self.GetUIText(TFileMonster.Self.mMonster.FindData(aItemAy[i].ID).NameID) + " LV" + aItemAy[i].Lv
				: string.Empty;
		}
		yield return null;
	}

	public void SoldierMenuToSoulList()
	{
		MGameSys.DoStartCoroutine(ReSetContent());
		Show();
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("SoulListToSoldierMenu", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	private void SoulListToSoldierMenu()
	{
		UnShow();
		TSoldierMenuManager.Self.mObj.SetActive(true);
		TMainUIManger.Self.mUI.RetrunBack(TSoldierMenuManager.Self.mObj, "SoldierListToSoldierMenu");
	}

	public void Free()
	{
		Destroy(gameObject);
	}
}

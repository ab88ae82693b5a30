using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The soldier list. Its box counter shows the soldiers held against the slots owned; opened to fill a team
/// slot, it shows the cost a soldier picked may have (mCos). Opened from the soldier menu, its back button
/// returns there. Its cells (Content/Soldier0, 1, ...) show the soldiers' cards, those of the element picked
/// on the filter screen (FilterBtn) only, highest level first; a card tapped opens that soldier's equipment.
/// </summary>
public class MSoldierListUI : MBaseUI
{
	// Texts: "Cost", the list's title.
	private const int cCosTextID = 200223, cTitleTextID = 10185;

	public int mCos;
	// The element shown (the monster table's EME), 0 = all.
	public int mFilter;

	private TextMesh mBoxNum;
	private TextMesh mCosNum;
	// ItemAy index of the soldier in each cell shown.
	private List<int> mShowAy = new List<int>();
	// Cells made buttons so far (Soldier0 up to this).
	private int mCellBtnNum;

	public void Init()
	{
		mBoxNum = GetComponent<TextMesh>("BoxNum");
		mCosNum = GetComponent<TextMesh>("CosNum");
		SetBtn("FilterBtn", "FilterBtnEvent");
		UpdateBoxNum();
		MGameSys.DoStartCoroutine(ReSetContent());
	}

	/// <summary>
	/// Sets the highest cost a soldier picked now may have: the team's cost room plus the cost of the soldier
	/// it replaces.
	/// </summary>
	public void SetCos(int iCos)
	{
		mCos = iCos;
		mCosNum.text = TUITextManager.Self.GetUIText(cCosTextID) + ":" + iCos;
	}

	/// <summary>
	/// Redraws the box counter, e.g. after more slots were bought.
	/// </summary>
	public void UpdateBoxNum()
	{
		mBoxNum.text = GManData.mNowItemNum + "/" + GManData.mMaxItemNum;
	}

	/// <summary>
	/// Shows only the soldiers of element iEme (0 = all).
	/// </summary>
	public void SetFilter(int iEme)
	{
		mFilter = iEme;
		MGameSys.DoStartCoroutine(ReSetContent());
	}

	/// <summary>
	/// Picks the soldiers shown (the filter's element, highest level first) and draws their cards; the cells
	/// left over are emptied.
	/// </summary>
	public IEnumerator ReSetContent()
	{
		TSaveItem[] aItemAy = GManData.mPlayer.ItemAy ?? new TSaveItem[0];
		int aOldNum = mShowAy.Count;
		mShowAy.Clear();
		for (int i = 0; i < aItemAy.Length; i++)
			if (mFilter == 0 || TFileMonster.Self.mMonster.FindData(aItemAy[i].ID).EME == mFilter)
				mShowAy.Add(i);
		mShowAy.Sort((a, b) => aItemAy[a].Lv != aItemAy[b].Lv ? aItemAy[b].Lv.CompareTo(aItemAy[a].Lv) : a.CompareTo(b));

		for (int i = 0; i < Mathf.Max(aOldNum, mShowAy.Count); i++)
		{
			GameObject aCell = FindChild("Content/Soldier" + i).gameObject;
			aCell.SetActive(i < mShowAy.Count);
			if (i >= mCellBtnNum)
			{
				SetBtn("Content/" + aCell.name, "SoldierEvent");
				aCell.AddComponent<MItem>();
				mCellBtnNum = i + 1;
			}
			if (i < mShowAy.Count)
				yield return MGameSys.DoStartCoroutine(DrawCell(aCell, mShowAy[i]));
		}
	}

	/// <summary>
	/// Redraws the card of soldier iIdx (an ItemAy index), e.g. after its equipment changed.
	/// </summary>
	public IEnumerator UpdateOne(int iIdx)
	{
		int aCell = mShowAy.IndexOf(iIdx);
		if (aCell >= 0)
			yield return MGameSys.DoStartCoroutine(DrawCell(FindChild("Content/Soldier" + aCell).gameObject, iIdx));
	}

	private IEnumerator DrawCell(GameObject iCell, int iIdx)
	{
		TSaveItem aItem = GManData.mPlayer.ItemAy[iIdx];
		iCell.GetComponent<MItem>().mIdx = iIdx;
		yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(iCell, aItem.ID, true, true, aItem.Lv,
			GManData.GetWeaponID(iIdx), GManData.GetSubWeaponID(iIdx), aItem.FWP, aItem.EMK, aItem.Mark, aItem.Mark2,
			aItem.HpBonus + aItem.AtkBonus + aItem.RhpBonus));
	}

	// A card tapped: its soldier's equipment screen (the tool list loaded, as the slots open it).
	private void SoldierEvent(GameObject iObj)
	{
		MGameSys.DoStartCoroutine(OpenSoldierTool(iObj.GetComponent<MItem>().mIdx));
	}

	private IEnumerator OpenSoldierTool(int iIdx)
	{
		yield return MGameSys.DoStartCoroutine(TToolListManager.Init());
		yield return MGameSys.DoStartCoroutine(TSoldierToolManager.Init());
		TSoldierToolManager.Self.mUI.SetData(GManData.mPlayer.ItemAy[iIdx]);
		UnShow();
		TSoldierToolManager.Self.mUI.SoldierListToSoldierTool();
	}

	private void FilterBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenFilter());
	}

	private IEnumerator OpenFilter()
	{
		yield return MGameSys.DoStartCoroutine(TSoldierFilterManager.Init());
		TSoldierFilterManager.Self.mUI.Show();
	}

	public void SoldierMenuToSoldierList()
	{
		Show();
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("SoldierListToSoldierMenu", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	// Back from a soldier's equipment screen.
	private void SoldierToolToSoldierList()
	{
		SoldierMenuToSoldierList();
	}

	private void SoldierListToSoldierMenu()
	{
		UnShow();
		TSoldierMenuManager.Self.mObj.SetActive(true);
		TMainUIManger.Self.mUI.RetrunBack(TSoldierMenuManager.Self.mObj, "SoldierListToSoldierMenu");
	}
}

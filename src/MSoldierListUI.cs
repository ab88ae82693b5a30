using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The soldier list. Its box counter shows the soldiers held against the slots owned; opened to fill a team
/// slot, it shows the cost a soldier picked may have (mCos). Opened from the soldier menu, its back button
/// returns there. Its cells (Content/Soldier0, 1, ...) show the soldiers' cards, those of the element picked
/// on the filter screen (FilterBtn) only, highest level first; a card tapped opens that soldier's equipment.
/// Opened from the PVP team build to fill a slot, a card tapped is the soldier for it (back leaves the slot as
/// it was); opened to fill the whole team, the cards tapped make the team, in that order, once OK is tapped.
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
	// Opened from the PVP team build: for one slot, or (mTeamPick) for the whole team, picked in mPickAy.
	private bool mForTeamBuild, mTeamPick;
	private List<int> mPickAy = new List<int>();

	public void Init()
	{
		mBoxNum = GetComponent<TextMesh>("BoxNum");
		mCosNum = GetComponent<TextMesh>("CosNum");
		SetBtn("FilterBtn", "FilterBtnEvent");
		SetBtn("TeamOkBtn", "TeamOkBtnEvent").gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the list with the soldiers held now and their count.
	/// </summary>
	public override void Show()
	{
		base.Show();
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
				aCell.GetComponent<MItem>().mIdx = mShowAy[i];
		}
		// The cards are drawn once each cell holds its soldier, so a cell tapped meanwhile is already its own.
		for (int i = 0; i < mShowAy.Count; i++)
			yield return MGameSys.DoStartCoroutine(DrawCell(FindChild("Content/Soldier" + i).gameObject, mShowAy[i]));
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
		int aIdx = iObj.GetComponent<MItem>().mIdx;
		if (mTeamPick)
		{
			if (!mPickAy.Contains(aIdx)) mPickAy.Add(aIdx);
		}
		else if (mForTeamBuild)
		{
			TPVPTeamBuildManager.Self.mUI.mItemIdx = aIdx;
			ToPVPTeamBuild("ChangeToMonster");
		}
		else
			MGameSys.DoStartCoroutine(OpenSoldierTool(aIdx));
	}

	public void PVPTeamBuildToSoldierList()
	{
		ShowForTeamBuild(false);
	}

	public void PVPTeamBuildToSoldierListForLeader()
	{
		ShowForTeamBuild(false);
	}

	public void PVPTeamBuildToSoldierListForTeam()
	{
		ShowForTeamBuild(true);
	}

	private void ShowForTeamBuild(bool iTeamPick)
	{
		mForTeamBuild = true;
		mTeamPick = iTeamPick;
		mPickAy.Clear();
		FindChild("TeamOkBtn").gameObject.SetActive(iTeamPick);
		Show();
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("PVPTeamBuildBack", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	private void TeamOkBtnEvent()
	{
		TPVPTeamBuildManager.Self.mUI.ChangeTeamData(mPickAy.ToArray());
		ToPVPTeamBuild("SoldierListToPVPTeamBuild");
	}

	private void PVPTeamBuildBack()
	{
		ToPVPTeamBuild("SoldierListToPVPTeamBuild");
	}

	private void ToPVPTeamBuild(string iFunc)
	{
		mForTeamBuild = mTeamPick = false;
		FindChild("TeamOkBtn").gameObject.SetActive(false);
		UnShow();
		TPVPTeamBuildManager.Self.mUI.gameObject.SetActive(true);
		TMainUIManger.Self.mUI.RetrunBack(TPVPTeamBuildManager.Self.mUI.gameObject, iFunc);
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

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equipment list: lines (Content/Item0, Item1, ...) showing the names of the equipment held of the kind
/// shown (mState), the one adding most of the stat sorted by (mSortType) first, and the box counter (equipment
/// held against slots owned). Opened from the soldier menu, its back button returns there and a line tapped
/// opens the equipment screen of the soldier wearing it. Opened from a soldier's slot (SetSoldier, SetTab), it
/// shows the equipment no one wears, and a line tapped is put on the soldier in that slot.
/// </summary>
public class MToolListUI : MBaseUI
{
	private const int cTitleTextID = 10186;
	// Lines drawn per frame when the content is rebuilt.
	private const int cLinesPerFrame = 10;

	public eSortTool mSortType;
	// The screen the soldier's equipment screen came from, to go back to it after an equipment is put on.
	public eBackPath mBackPath;

	private TextMesh mBoxNum;
	private eShowTool mState = eShowTool.All;
	// The soldier (ItemAy index) equipment is picked for, -1 none, and the slot it goes in (0-3).
	private int mSoldierIdx = -1;
	private int mTab;
	// EItemAy index of the equipment on each line shown.
	private List<int> mShowAy = new List<int>();
	// Lines made buttons so far (Item0 up to this).
	private int mLineBtnNum;

	public void Init()
	{
		mBoxNum = GetComponent<TextMesh>("BoxNum");
		MGameSys.DoStartCoroutine(ReSetContent());
	}

	/// <summary>
	/// Equipment picked now goes on soldier iIdx (an ItemAy index).
	/// </summary>
	public void SetSoldier(int iIdx)
	{
		mSoldierIdx = iIdx;
		MGameSys.DoStartCoroutine(ReSetContent());
	}

	/// <summary>
	/// Shows all the equipment or one kind of it.
	/// </summary>
	public void SetState(eShowTool iState)
	{
		mState = iState;
		if (iState == eShowTool.All)
			mSoldierIdx = -1;
		MGameSys.DoStartCoroutine(ReSetContent());
	}

	/// <summary>
	/// The slot (0 weapon, 1 armour, 2 item, 3 sub-weapon) equipment picked now goes in.
	/// </summary>
	public void SetTab(int iIdx)
	{
		mTab = iIdx;
	}

	/// <summary>
	/// Rebuilds the lines for the equipment now shown (e.g. after more slots were bought) and redraws the
	/// counter.
	/// </summary>
	public IEnumerator ReSetContent()
	{
		mBoxNum.text = GManData.mNowEItemNum + "/" + GManData.mMaxEItemNum;
		TSaveEItem[] aItemAy = GManData.mPlayer.EItemAy ?? new TSaveEItem[0];
		mShowAy.Clear();
		for (int i = 0; i < aItemAy.Length; i++)
		{
			if (aItemAy[i].ID == 0 || !TEquip.Self.mData.IsHave(aItemAy[i].ID)) continue;
			if (mState != eShowTool.All && TEquip.Self.mData.FindData(aItemAy[i].ID).Kind != (int)mState - 1) continue;
			if (mSoldierIdx >= 0 && GMark.Is(aItemAy[i].Mark, (int)EitemMark.Equipped)) continue;
			mShowAy.Add(i);
		}
		if (mState != eShowTool.All)
			mShowAy.Sort((a, b) => Stat(b).CompareTo(Stat(a)));

		for (int i = 0; i < GManData.mMaxEItemNum; i++)
		{
			TextMesh aLine = GetComponent<TextMesh>("Content/Item" + i);
			if (i >= mLineBtnNum)
			{
				SetBtn("Content/Item" + i, "ToolEvent");
				aLine.gameObject.AddComponent<MItem>();
				mLineBtnNum = i + 1;
			}
			aLine.GetComponent<MItem>().mIdx = i < mShowAy.Count ? mShowAy[i] : -1;
			aLine.text = i < mShowAy.Count ? EquipName(aItemAy[mShowAy[i]].ID) : string.Empty;
			if ((i + 1) % cLinesPerFrame == 0)
				yield return null;
		}
	}

	// The stat equipment iIdx (an EItemAy index) adds, with its refine level.
	private static int Stat(int iIdx)
	{
		TSaveEItem aItem = GManData.mPlayer.EItemAy[iIdx];
		return Puzzle.CalcToolStats(TEquip.Self.mData.FindData(aItem.ID), TWeaponRefineData.Self.mWeaponRefineData.FindData(aItem.AddLv), aItem);
	}

	private void ToolEvent(GameObject iObj)
	{
		int aIdx = iObj.GetComponent<MItem>().mIdx;
		if (aIdx < 0) return;
		if (mSoldierIdx >= 0)
		{
			byte aKind = mTab == 3 ? GMsgSoliderItem.cPutOnSub : GMsgSoliderItem.cPutOn;
			GMsgSoliderItem.Send_ItemEquip_Msg((ushort)mSoldierIdx, aKind, (byte)mTab, (ushort)(aIdx + 1));
			return;
		}
		// The soldier wearing it, if any.
		TSaveItem[] aSoldierAy = GManData.mPlayer.ItemAy;
		for (int i = 0; i < aSoldierAy.Length; i++)
		{
			if (aSoldierAy[i].Equip2 == aIdx + 1 || System.Array.IndexOf(aSoldierAy[i].EquipAy, (ushort)(aIdx + 1)) >= 0)
			{
				MGameSys.DoStartCoroutine(OpenSoldierTool(i));
				return;
			}
		}
	}

	private IEnumerator OpenSoldierTool(int iIdx)
	{
		yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Init());
		yield return MGameSys.DoStartCoroutine(TSoldierToolManager.Init());
		TSoldierToolManager.Self.mUI.SetData(GManData.mPlayer.ItemAy[iIdx]);
		UnShow();
		TSoldierToolManager.Self.mUI.ToolListToSoldierTool();
	}

	/// <summary>
	/// The equipment was put on soldier iIdx (or the pick was left): back to the soldier's equipment screen.
	/// </summary>
	public void EquipFinish(int iIdx)
	{
		mSoldierIdx = -1;
		TSoldierToolManager.Self.mUI.SetData(GManData.mPlayer.ItemAy[iIdx]);
		UnShow();
		if (mBackPath == eBackPath.SoldierList)
			TSoldierToolManager.Self.mUI.SoldierListToSoldierTool();
		else
			TSoldierToolManager.Self.mUI.ToolListToSoldierTool();
	}

	public void SoldierMenuToToolList()
	{
		Show();
		TMainUIManger.Self.mUI.mNowUI = this;
		// Picking for a soldier, back leaves the pick.
		string aBack = mSoldierIdx >= 0 ? "ToolListToSoldierTool" : "ToolListToSoldierMenu";
		TMainUIManger.Self.BackBtn(aBack, gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	private void ToolListToSoldierTool()
	{
		EquipFinish(mSoldierIdx);
	}

	private void ToolListToSoldierMenu()
	{
		UnShow();
		TSoldierMenuManager.Self.mObj.SetActive(true);
		TMainUIManger.Self.mUI.RetrunBack(TSoldierMenuManager.Self.mObj, "SoldierListToSoldierMenu");
	}

	private static string EquipName(ushort iID)
	{
		return TUITextManager.Self.GetUIText(TEquip.Self.mData.FindData(iID).NameID);
	}
}

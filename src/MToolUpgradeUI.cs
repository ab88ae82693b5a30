using UnityEngine;

/// <summary>
/// The tool upgrade screen, opened from the soldier menu: an equipment item's name and refine level, the stat
/// it adds now and at the next refine level, and the money that level costs (the refine table). Its back
/// button returns to the soldier menu.
/// </summary>
public class MToolUpgradeUI : MBaseUI
{
	// Texts: the screen's title, "Cost".
	private const int cTitleTextID = 10188, cCostTextID = 200223;

	private TextMesh mName;
	private TextMesh mLevel;
	private TextMesh mNowNum;
	private TextMesh mNextNum;
	private TextMesh mCostNum;

	public void Init()
	{
		mName = GetComponent<TextMesh>("Name");
		mLevel = GetComponent<TextMesh>("Level");
		mNowNum = GetComponent<TextMesh>("NowNum");
		mNextNum = GetComponent<TextMesh>("NextNum");
		mCostNum = GetComponent<TextMesh>("CostNum");
	}

	/// <summary>
	/// Shows equipment iIdx (an EItemAy index); with none held (-1) the lines are empty. At the highest refine
	/// level the next stat and cost stay empty.
	/// </summary>
	public void SetTool(int iIdx)
	{
		mName.text = mLevel.text = mNowNum.text = mNextNum.text = mCostNum.text = string.Empty;
		if (iIdx < 0) return;
		TSaveEItem aItem = GManData.mPlayer.EItemAy[iIdx];
		TFileEquipDataC aData = TEquip.Self.mData.FindData(aItem.ID);
		TSortMgr<TWeaponRefineStatusAdd> aRefineAy = TWeaponRefineData.Self.mWeaponRefineData;
		mName.text = TUITextManager.Self.GetUIText(aData.NameID);
		mLevel.text = "+" + aItem.AddLv;
		mNowNum.text = Puzzle.CalcToolStats(aData, aRefineAy.FindData(aItem.AddLv), aItem).ToString();
		if (!aRefineAy.IsHave(aItem.AddLv + 1)) return;
		TWeaponRefineStatusAdd aNext = aRefineAy.FindData(aItem.AddLv + 1);
		mNextNum.text = Puzzle.CalcToolStats(aData, aNext, aItem).ToString();
		mCostNum.text = TUITextManager.Self.GetUIText(cCostTextID) + ":" + aNext.Cost;
	}

	public void SoldierMenuToToolUpgrade()
	{
		bool aHeld = GManData.mPlayer.EItemAy != null && GManData.mPlayer.EItemAy.Length > 0;
		SetTool(aHeld ? 0 : -1);
		Show();
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("ToolUpgradeToSoldierMenu", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	private void ToolUpgradeToSoldierMenu()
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

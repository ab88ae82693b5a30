using System.Collections;
using UnityEngine;

/// <summary>
/// The soldier info screen: one soldier's card (picture, name, level, HP, attack and heal), the name of the
/// player it belongs to, and the button bar of the mode it is shown in. In ThreeButton mode (the friend help's
/// helpers) the choose button sends what SetChooseBtnEvent set, and the close button hides the screen.
/// </summary>
public class MSoldierInfoUI : MBaseUI
{
	/// <summary>
	/// The button bars, each a child named after its mode.
	/// </summary>
	public enum SoldierInfoMode
	{
		ThreeButton,
	}

	private GameObject mSoldier;
	private TextMesh mName, mOwner, mLV, mHP, mAtk, mHeal;
	private UIButtonMessage mChooseBtn;

	public void Init()
	{
		mSoldier = FindChild("Soldier").gameObject;
		mName = GetComponent<TextMesh>("Name");
		mOwner = GetComponent<TextMesh>("Owner");
		mLV = GetComponent<TextMesh>("LV");
		mHP = GetComponent<TextMesh>("HP");
		mAtk = GetComponent<TextMesh>("Atk");
		mHeal = GetComponent<TextMesh>("Heal");
		mChooseBtn = SetBtn("ThreeButton/ChooseBtn", null);
		SetBtn("ThreeButton/CloseBtn", "CloseBtnEvent");
	}

	/// <summary>
	/// Shows soldier iData of player iName (not shown for the player's own soldier, iOwn) with the bar of iMode.
	/// </summary>
	public IEnumerator SetSoldierInfo(TFMonsterData iData, string iName, SoldierInfoMode iMode, bool iOwn)
	{
		foreach (SoldierInfoMode aMode in System.Enum.GetValues(typeof(SoldierInfoMode)))
			FindChild(aMode.ToString()).gameObject.SetActive(aMode == iMode);
		mName.text = TUITextManager.Self.GetUIText(TFileMonster.Self.mMonster.FindData(iData.ID).NameID);
		mOwner.text = iName;
		mOwner.gameObject.SetActive(!iOwn);
		mLV.text = "LV" + iData.LV;
		mHP.text = GManData.GetPvpHP(iData).ToString();
		mAtk.text = (GManData.GetPvpATKForSoldier(iData) + GManData.GetPvpATKForWeapon(iData)).ToString();
		mHeal.text = GManData.GetPvpHeal(iData).ToString();
		yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mSoldier, iData.ID, true, true, iData.LV,
			iData.EDataAy[0].ID, iData.Equip2.ID, iData.FWP, iData.EMK, iData.Mark, iData.Mark2, iData.HpBonus + iData.AtkBonus + iData.RhpBonus));
	}

	/// <summary>
	/// The choose button sends iFunc to iTarget.
	/// </summary>
	public void SetChooseBtnEvent(GameObject iTarget, string iFunc)
	{
		mChooseBtn.target = iTarget;
		mChooseBtn.functionName = iFunc;
	}

	private void CloseBtnEvent()
	{
		TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
		UnShow();
	}
}

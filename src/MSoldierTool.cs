/*
 * Shows one soldier's equipment screen: a portrait, four equipment slots, total HP, recovery,
 * per-element attack and two skill descriptions. SetData stores the soldier first, then
 * SoldierListToSoldierTool or ToolListToSoldierTool waits for SetContent to draw pictures and
 * compute numbers before the panel is shown, and registers a back button plus a "ResetEvent"
 * button. Clicking a slot goes through ChangeToolEvent to the tool list, filtered for that slot.
 * ResetEvent sends one equip message per filled slot. SetDataChangeFinish counts the replies and,
 * after the last one, empties the slots in the player's data and redraws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Color3_New;
using net.p3.p31.rest;
/// <summary>
/// UI（身上道具）
/// </summary>
public class MSoldierTool : MBaseUI
{
	/// <summary>
	/// Portrait button created in Init; SetContent draws the soldier's picture onto its GameObject.
	/// </summary>
	private UIButtonMessage mSoldier;
	/// <summary>
	/// Four slot buttons: 0 weapon, 1 armor, 2 props, 3 sub weapon. The same index is stored in
	/// each slot's MItem and chooses the tool-list filter in ChangeToolEvent.
	/// </summary>
	private UIButtonMessage[] mToolAy;
	/// <summary>
	/// Soldier on display, set by SetData, which must run before any show call. EquipAy[0..2] and
	/// Equip2 hold 1-based indexes into the player's EItemAy, with 0 meaning an empty slot; for
	/// example, EquipAy[1] == 5 reads EItemAy[4].
	/// </summary>
	private TSaveItem mSoldierData;

	/// <summary>
	/// Total HP label, filled by SetContent with yellow colour markup.
	/// </summary>
	private TextMesh mBloodNum;
		/// <summary>
		/// 回復量數量
		/// </summary>
		private TextMesh mHeartNum;
		/// <summary>
		/// 火屬量數量
		/// </summary>
		private TextMesh mFireNum;
		/// <summary>
		/// 水屬量數量
		/// </summary>
		private TextMesh mWaterNum;
		/// <summary>
		/// 暗屬量數量
		/// </summary>
		private TextMesh mDarkNum;
		/// <summary>
		/// 光屬量數量
		/// </summary>
		private TextMesh mLightNum;
		/// <summary>
		/// 木屬量數量
		/// </summary>
		private TextMesh mGreenNum;
		/// <summary>
		/// 花費
		/// </summary>
		private TextMesh mCostNum;
		/// <summary>
		/// 本名
		/// </summary>
		private TextMesh mSName;

	private UIButtonMessage mChangeBtn;

	/// <summary>
	/// Name and wrapped description of the skill from the monster's NK field, or UI text 200231 for
	/// both when NK is 0.
	/// </summary>
	private TextMesh mSkillName1;
	private TextMesh mSkillContent1;
	/// <summary>
	/// Same as the first pair, but for the skill from the monster's LK field.
	/// </summary>
	private TextMesh mSkillName2;
	private TextMesh mSkillContent2;
	/// <summary>
	/// 點選的佇列
	/// </summary>
	private int mSoldierIdx;
	/// <summary>
	/// 傳送的訊息
	/// </summary>
	private int mSendCount;
	/// <summary>
	/// 接收的訊息
	/// </summary>
	private int mRecCount;
	/// <summary>
	/// 返回用路徑(from MessageDialog)
	/// </summary>
	private string mBackFunctionName;
	/// <summary>
	/// 目前角色佇列
	/// </summary>
	private int mNowSoldierItemIdx;

	/// <summary>
	/// Must run once before any show call, because every label and button field used elsewhere is
	/// looked up here. Each TextMesh is registered with TDynamicTextManager right after lookup.
	/// Static captions get their text from TUITextManager IDs now, while the numeric labels wait
	/// for SetContent.
	/// </summary>
	public void Init()
	{
		mSName = this.GetComponent<TextMesh>("Frame/Word_Name");
		TDynamicTextManager.Self.AddFont(mSName);

		mChangeBtn = this.AddComponent<UIButtonMessage>("ChangeBtn");
		mChangeBtn.gameObject.SetActive(false);

		mBloodNum = this.GetComponent<TextMesh>("Frame/Word_TotalHp_Num");
		TDynamicTextManager.Self.AddFont(mBloodNum);
		mHeartNum = this.GetComponent<TextMesh>("Frame/Word_Heart_Num");
		TDynamicTextManager.Self.AddFont(mHeartNum);
		mFireNum = this.GetComponent<TextMesh>("Frame/Word_Fire_Num");
		TDynamicTextManager.Self.AddFont(mFireNum);
		mWaterNum = this.GetComponent<TextMesh>("Frame/Word_Water_Num");
		TDynamicTextManager.Self.AddFont(mWaterNum);
		mDarkNum = this.GetComponent<TextMesh>("Frame/Word_Dark_Num");
		TDynamicTextManager.Self.AddFont(mDarkNum);
		mLightNum = this.GetComponent<TextMesh>("Frame/Word_Light_Num");
		TDynamicTextManager.Self.AddFont(mLightNum);
		mGreenNum = this.GetComponent<TextMesh>("Frame/Word_Green_Num");
		TDynamicTextManager.Self.AddFont(mGreenNum);

        //角色
        mSoldier = new GameObject("Soldier").AddComponent<UIButtonMessage>();
        this.AddChild(mSoldier.gameObject);
        mSoldier.LocalScale(Vector3.one);
        mSoldier.LocalPostion(new Vector3(-258.6848f, 115f, 0));

		//道具欄
		mToolAy = new UIButtonMessage[4];
		// Each slot gets its index in MItem, a 100x100 collider so it can be clicked, and an
		// OnClick message to ChangeToolEvent on this object. ChangeToolEvent receives the clicked
		// slot and reads this index.
		for (int i = 0; i < mToolAy.Length; ++i)
		{
			mToolAy[i] = new GameObject("Tool"+i).AddComponent<UIButtonMessage>();
			this.AddChild(mToolAy[i].gameObject);
			mToolAy[i].LocalScale(Vector3.one);
			mToolAy[i].AddComponent<MItem>().mIdx = i;
			mToolAy[i].AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
			mToolAy[i].trigger = UIButtonMessage.Trigger.OnClick;
			mToolAy[i].target = this.gameObject;
			mToolAy[i].functionName = "ChangeToolEvent";
		}
		// Slots sit in one row at y 115, to the right of the portrait at x about -259; slot 3 (sub
		// weapon) is the rightmost.
		mToolAy[0].LocalPostion(new Vector3(-131.4645f, 115f, 0));
		mToolAy[1].LocalPostion(new Vector3(-11.8652f, 115f, 0));
		mToolAy[2].LocalPostion(new Vector3(108.0057f, 115f, 0));
		mToolAy[3].LocalPostion(new Vector3(225.0929f, 115f, 0));

		//工具
		TextMesh sText = this.GetComponent<TextMesh>("Frame/Word_Room");
		TDynamicTextManager.Self.AddFont(sText);
		sText.text = TUITextManager.Self.GetUIText(201109);
		TextMesh sText2 = this.GetComponent<TextMesh>("Frame/Word_Weapon");
		TDynamicTextManager.Self.AddFont(sText2);
		sText2.text = TUITextManager.Self.GetUIText(200236);
		TextMesh sText3 = this.GetComponent<TextMesh>("Frame/Word_Defense");
		TDynamicTextManager.Self.AddFont(sText3);
		sText3.text = TUITextManager.Self.GetUIText(200237);
		TextMesh sText4 = this.GetComponent<TextMesh>("Frame/Word_Tool");
		TDynamicTextManager.Self.AddFont(sText4);
		sText4.text = TUITextManager.Self.GetUIText(201110);
		TextMesh sText5 = this.GetComponent<TextMesh>("Frame/Word_TotalHp");
		TDynamicTextManager.Self.AddFont(sText5);
		sText5.text = (TUITextManager.Self.GetUIText(200238) + ":").ToHtmlColor("#FFFF99");
		mCostNum = this.GetComponent<TextMesh>("Frame/Word_Cost");
		TDynamicTextManager.Self.AddFont(mCostNum);
		//隊長技能
		TextMesh sText11 = this.GetComponent<TextMesh>("Frame/Word_Title_LeaderSkill_6");
		TDynamicTextManager.Self.AddFont(sText11);
		// The LeaderSkill_6 and LeaderSkill_3 captions are hidden; only LeaderSkill_1 and
		// LeaderSkill_4 get title text.
		sText11.gameObject.SetActive(false);
		TextMesh sText13 = this.GetComponent<TextMesh>("Frame/Word_Title_LeaderSkill_3");
		TDynamicTextManager.Self.AddFont(sText13);
		sText13.gameObject.SetActive(false);
		//隊長技能(Level)
		TextMesh sText14 = this.GetComponent<TextMesh>("Frame/Word_Title_LeaderSkill_1");
		TDynamicTextManager.Self.AddFont(sText14);
		sText14.text = (TUITextManager.Self.GetUIText(200239) + ":").ToHtmlColor("#99CC33");
		TextMesh sText15 = this.GetComponent<TextMesh>("Frame/Word_Title_LeaderSkill_4");
		TDynamicTextManager.Self.AddFont(sText15);
		sText15.text = (TUITextManager.Self.GetUIText(200240) + ":").ToHtmlColor("#99CC33");
		mSkillName1 = this.GetComponent<TextMesh>("Frame/Word_Title_LeaderSkill_2");
		TDynamicTextManager.Self.AddFont(mSkillName1);
		mSkillContent1 = this.GetComponent<TextMesh>("Frame/Word_Info_1");
		TDynamicTextManager.Self.AddFont(mSkillContent1);
		mSkillName2 = this.GetComponent<TextMesh>("Frame/Word_Title_LeaderSkill_5");
		TDynamicTextManager.Self.AddFont(mSkillName2);
		mSkillContent2 = this.GetComponent<TextMesh>("Frame/Word_Info_2");

		TextMesh sText16 = this.GetComponent<TextMesh>("Frame/Word_Title_Leader");
		TDynamicTextManager.Self.AddFont(sText16);
		sText16.text = TUITextManager.Self.GetUIText(200218);
		TextMesh sText17 = this.GetComponent<TextMesh>("Frame/Word_Title_Tool");
		TDynamicTextManager.Self.AddFont(sText17);
		sText17.text = TUITextManager.Self.GetUIText(200206);

		TDynamicTextManager.Self.AddFont(sText);
		TDynamicTextManager.Self.AddFont(mSkillContent2);
	}

	/// <summary>
	/// Destroys the whole panel. TSoldierToolManager.Free detaches it and releases its atlas and
	/// bundle before calling this.
	/// </summary>
	public void Free()
	{
		GameObject.Destroy(this.gameObject);
	}

	/// <summary>
	/// Entry from the soldier list. It marks this as the current UI and starts ShowProcess, so the
	/// panel appears only after SetContent has finished.
	/// </summary>
	public void SoldierListToSoldierTool()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		MGameSys.DoStartCoroutine(ShowProcess());
	}

	/// <summary>
	/// Entry from the tool list. It is the same as the soldier-list entry but runs
	/// ShowProcess_ToolList, whose back button returns to the tool list.
	/// </summary>
	public void ToolListToSoldierTool()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		MGameSys.DoStartCoroutine(ShowProcess_ToolList());
	}

	/// <summary>
	/// Back-button target registered by name in ShowProcess. It reactivates the soldier list before
	/// hiding this panel, then passes the list to RetrunBack.
	/// </summary>
	private void SoldierToolToSoldierList()
	{
		TSoldierListManager.Self.mUI.gameObject.SetActive(true);

		UnShow();
        TMainUIManger.Self.mUI.RetrunBack(TSoldierListManager.Self.mUI.gameObject, "SoldierToolToSoldierList");
	}

	/// <summary>
	/// Back-button target registered in ShowProcess_ToolList. It reopens the tool list with
	/// eShowTool.All, unlike ChangeToolEvent, which filters by slot.
	/// </summary>
	private void SoldierToolToToolList()
	{
		TToolListManager.Self.mUI.gameObject.SetActive(true);

		UnShow();
		TToolListManager.Self.mUI.SetState(eShowTool.All);
        TMainUIManger.Self.mUI.RetrunBack(TToolListManager.Self.mUI.gameObject, "SoldierMenuToToolList");
	}

	/// <summary>
	/// Waits for SetContent so labels and pictures are filled before Show. It passes "ShowFinish"
	/// as the callback name so the new-user guide can advance, and records SoldierList as the tool
	/// list's mBackPath.
	/// </summary>
	private IEnumerator ShowProcess()
	{
		yield return MGameSys.DoStartCoroutine(SetContent());

		this.Show(this.gameObject, "ShowFinish");
		TMainUIManger.Self.BackBtn("SoldierToolToSoldierList", this.gameObject, TUITextManager.Self.GetUIText(200206),
			"ResetEvent", this.gameObject, TUITextManager.Self.GetUIText(200241));
		TToolListManager.Self.mUI.mBackPath = eBackPath.SoldierList;
	}

	/// <summary>
	/// Same as ShowProcess, except that Show gets no callback, so ShowFinish is not reached, and
	/// mBackPath becomes ToolList.
	/// </summary>
	private IEnumerator ShowProcess_ToolList()
	{
		yield return MGameSys.DoStartCoroutine(SetContent());

		this.Show();
		TMainUIManger.Self.BackBtn("SoldierToolToToolList", this.gameObject, TUITextManager.Self.GetUIText(200206),
			"ResetEvent", this.gameObject, TUITextManager.Self.GetUIText(200241));
		TToolListManager.Self.mUI.mBackPath = eBackPath.ToolList;
	}

	/// <summary>
	/// Redraws everything from mSoldierData and the monster and equipment tables;
	/// SetDataChangeFinish also reruns it. Order: portrait, sub weapon slot 3, slots 0 to 2, then
	/// the stat sums and skill texts.
	/// </summary>
	private IEnumerator SetContent()
	{
		int aHP = 0;
		int aHeart = 0;
		int[] aAtkAy = new int[8];
		int[] aSubAtkAy = new int[8];

		// The four branches pass the weapon (EquipAy[0]) and sub weapon (Equip2) item IDs to
		// SetMonterPic, using 0 for an empty slot so EItemAy is never indexed at -1. The last
		// argument is HpBonus+AtkBonus+RhpBonus.
		if (mSoldierData.EquipAy[0] != 0 && mSoldierData.Equip2 != 0)
		{
			yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic
			                                           (this.mSoldier.gameObject, (int)mSoldierData.ID, true, true,
			 mSoldierData.Lv, GManData.mPlayer.EItemAy[mSoldierData.EquipAy[0]-1].ID, GManData.mPlayer.EItemAy[mSoldierData.Equip2-1].ID,
			 mSoldierData.FWP, mSoldierData.EMK, mSoldierData.Mark, mSoldierData.Mark2, 
			 mSoldierData.HpBonus+mSoldierData.AtkBonus+mSoldierData.RhpBonus));
		}
		else if (mSoldierData.EquipAy[0] != 0 && mSoldierData.Equip2 == 0)
		{
			yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic
			                                           (this.mSoldier.gameObject, (int)mSoldierData.ID, true, true,
			 mSoldierData.Lv, GManData.mPlayer.EItemAy[mSoldierData.EquipAy[0]-1].ID, (ushort)0,
			 mSoldierData.FWP, mSoldierData.EMK, mSoldierData.Mark, mSoldierData.Mark2,
			 mSoldierData.HpBonus+mSoldierData.AtkBonus+mSoldierData.RhpBonus));
		}
		else if (mSoldierData.EquipAy[0] == 0 && mSoldierData.Equip2 != 0)
		{
			yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic
			                                           (this.mSoldier.gameObject, (int)mSoldierData.ID, true, true,
			 mSoldierData.Lv, (ushort)0, GManData.mPlayer.EItemAy[mSoldierData.Equip2-1].ID,
			 mSoldierData.FWP, mSoldierData.EMK, mSoldierData.Mark, mSoldierData.Mark2,
			 mSoldierData.HpBonus+mSoldierData.AtkBonus+mSoldierData.RhpBonus));
		}
		else
		{
			yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic
			                                           (this.mSoldier.gameObject, (int)mSoldierData.ID, true, true,
			 mSoldierData.Lv, (ushort)0, (ushort)0,
			 mSoldierData.FWP, mSoldierData.EMK, mSoldierData.Mark, mSoldierData.Mark2,
			 mSoldierData.HpBonus+mSoldierData.AtkBonus+mSoldierData.RhpBonus));

		}
		TFileMonsterDataC aData = TFileMonster.Self.mMonster.FindData(mSoldierData.ID);

		//副武器
		if (mSoldierData.Equip2 == 0)
		{
			// An empty Equip2 gets a blank picture (ID 0, false); otherwise the item's ID, AddLv
			// and Mark are drawn.
			yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetEquipPic(mToolAy[3].gameObject, (ushort)0, false, true, (byte)0, (byte)0));
		}
		else
		{
			TSaveEItem aEItem = GManData.mPlayer.EItemAy[mSoldierData.Equip2-1];
			yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetEquipPic(mToolAy[3].gameObject, aEItem.ID, true, true, aEItem.AddLv, aEItem.Mark));
		}
		// After each slot picture is set, the BoxCollider under the slot's SoldierFrame_1 child is
		// destroyed, while the collider added in Init stays.
		GameObject.Destroy(mToolAy[3].GetComponent<BoxCollider>("SoldierFrame_1"));

		for (int i = 0; i < 3; ++i)
		{
			if (mSoldierData.EquipAy[i] == 0)
			{
				yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetEquipPic(mToolAy[i].gameObject, (ushort)0, false, true, (byte)0, (byte)0));
			}
			else
			{
				TSaveEItem aEItem = GManData.mPlayer.EItemAy[mSoldierData.EquipAy[i]-1];
				yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetEquipPic(mToolAy[i].gameObject, aEItem.ID, true, true, aEItem.AddLv, aEItem.Mark));
			}
			GameObject.Destroy(mToolAy[i].GetComponent<BoxCollider>("SoldierFrame_1"));
		}


		///屬性計算
		TSaveItem aItem = mSoldierData;
		TFileMonsterDataC aMData = TFileMonster.Self.mMonster.FindData(aItem.ID);
		// HP is the monster base from CalcStats (last argument 0) plus the armor in EquipAy[1].
		// The armor adds CalcToolStats, using refine data looked up by its AddLv.
		aHP += Puzzle.CalcStats((int)aMData.HP, (int)aMData.MHP, aMData.HPM, (int)aItem.Lv, (int)aMData.MLV,
						aItem.Mark, aItem.HpBonus, 0);
		if (aItem.EquipAy[1] != 0)
		{
			TSaveEItem aArmorEItem = GManData.mPlayer.EItemAy[aItem.EquipAy[1]-1];
			TFileEquipDataC aArmorData = TEquip.Self.mData.FindData(aArmorEItem.ID);
			TWeaponRefineStatusAdd aArmorRefineData = TWeaponRefineData.Self.mWeaponRefineData.FindData(aArmorEItem.AddLv);
			aHP += Puzzle.CalcToolStats(aArmorData, aArmorRefineData, aArmorEItem);
		}
		
		// Recovery is the monster base from CalcStats (last argument 2) plus the props item in
		// EquipAy[2].
		aHeart += Puzzle.CalcStats((int)aMData.REB, (int)aMData.MRE, aMData.REM, (int)aItem.Lv, (int)aMData.MLV,
						aItem.Mark, aItem.RhpBonus, 2);
		if (aItem.EquipAy[2] != 0)
		{
			TSaveEItem aPropsEItem = GManData.mPlayer.EItemAy[aItem.EquipAy[2]-1];
			TFileEquipDataC aPropsData = TEquip.Self.mData.FindData(aPropsEItem.ID);
			TWeaponRefineStatusAdd aPropsRefineData = TWeaponRefineData.Self.mWeaponRefineData.FindData(aPropsEItem.AddLv);
			aHeart += Puzzle.CalcToolStats(aPropsData, aPropsRefineData, aPropsEItem);
		}

		// Attack is bucketed by element index: the base goes to aAtkAy[EME], and each weapon goes
		// to its own Status index. For example, EME 2 and a weapon with Status 2 both add into
		// aAtkAy[2] (mFireNum), while a sub weapon with Status 3 adds to aAtkAy[3] (mWaterNum).
		// With 8 entries, EME and Status must lie in 0 to 7.
		aAtkAy[aMData.EME] += Puzzle.CalcStats((int)aMData.ATB, (int)aMData.MAT, aMData.ATM, (int)aItem.Lv, (int)aMData.MLV,
						aItem.Mark, aItem.AtkBonus, 1);

		if (aItem.EquipAy[0] != 0)
		{
			TSaveEItem aWeaponEItem = GManData.mPlayer.EItemAy[aItem.EquipAy[0]-1];
			TFileEquipDataC aWeaponData = TEquip.Self.mData.FindData(aWeaponEItem.ID);
			TWeaponRefineStatusAdd aWeaponRefineData = TWeaponRefineData.Self.mWeaponRefineData.FindData(aWeaponEItem.AddLv);
			aAtkAy[aWeaponData.Status] += Puzzle.CalcToolStats(aWeaponData, aWeaponRefineData, aWeaponEItem);
		}
		
		if (aItem.Equip2 != 0)
		{
			TSaveEItem aSubWeaponEItem = GManData.mPlayer.EItemAy[aItem.Equip2-1];
			TFileEquipDataC aSubWeaponData = TEquip.Self.mData.FindData(aSubWeaponEItem.ID);
			TWeaponRefineStatusAdd aSubWeaponRefineData = TWeaponRefineData.Self.mWeaponRefineData.FindData(aSubWeaponEItem.AddLv);
			aAtkAy[aSubWeaponData.Status] += Puzzle.CalcToolStats(aSubWeaponData, aSubWeaponRefineData, aSubWeaponEItem);
		}

		mBloodNum.text = aHP.ToString().ToHtmlColor("#FFFF99");
		mHeartNum.text = aHeart.ToString();
		// Only indices 1 to 5 reach labels: 1 green, 2 fire, 3 water, 4 dark, 5 light.
		mGreenNum.text = aAtkAy[1].ToString();
		mFireNum.text = aAtkAy[2].ToString();
		mWaterNum.text = aAtkAy[3].ToString();
		mDarkNum.text = aAtkAy[4].ToString();
		mLightNum.text = aAtkAy[5].ToString();
		// Cost label is caption 200223, then ":" and the monster's GVR.
		mCostNum.text = TUITextManager.Self.GetUIText(200223) + ":" + aMData.GVR;
		mSName.text = TUITextManager.Self.GetUIText(aMData.NameID).ToHtmlColor("#FFFF99");


		// FindData runs before NK is checked; its result is used only when NK is nonzero.
		TFileSkillDataC aSkillData = TFileSkill.Self.mSkill.FindData(aMData.NK);
		if (aMData.NK != 0)
		{
			mSkillName1.text = TUITextManager.Self.GetUIText(aSkillData.NameID).ToHtmlColor("#99CC33ff");
			// Descriptions are wrapped with ToNewline(64) for EN and KR, and with 54 for any other
			// language.
			if (CSystem.cLanguage == "EN" || CSystem.cLanguage == "KR")
			{
				mSkillContent1.text = TUITextManager.Self.GetUIText(aSkillData.DPTID).ToNewline(64);
			}
			else
			{
				mSkillContent1.text = TUITextManager.Self.GetUIText(aSkillData.DPTID).ToNewline(54);
			}
		}
		else
		{
			mSkillName1.text = TUITextManager.Self.GetUIText(200231).ToHtmlColor("#99CC33ff");
			mSkillContent1.text = TUITextManager.Self.GetUIText(200231);
		}

		aSkillData = TFileSkill.Self.mSkill.FindData(aMData.LK);
		if (aMData.LK != 0)
		{
			mSkillName2.text = TUITextManager.Self.GetUIText(aSkillData.NameID).ToHtmlColor("#99CC33ff");
			if (CSystem.cLanguage == "EN" || CSystem.cLanguage == "KR")
			{
				mSkillContent2.text = TUITextManager.Self.GetUIText(aSkillData.DPTID).ToNewline(64);
			}
			else
			{
				mSkillContent2.text = TUITextManager.Self.GetUIText(aSkillData.DPTID).ToNewline(54);
			}
		}
		else
		{
			mSkillName2.text = TUITextManager.Self.GetUIText(200231).ToHtmlColor("#99CC33ff");
            mSkillContent2.text = TUITextManager.Self.GetUIText(200231);
		}
	}

	/// <summary>
	/// Reached by a slot click. It maps MItem.mIdx to the tool list's sort order, filter and tab,
	/// hands over the soldier's ItemAy index, then switches to the list.
	/// </summary>
	private void ChangeToolEvent(GameObject iObj)
	{
        // While GameMark flag 1 is unset, the novice-teaching overlay is hidden without animation
        // before leaving.
        if (!GMark.Is(GManData.mPlayer.GameMark, 1))
            TNewbieTeachMgr.Self.mUI.UnShowNoviceTeachWithoutAnim();

		int iIdx = iObj.GetComponent<MItem>().mIdx;

		if (iIdx == 0)
		{
			TToolListManager.Self.mUI.mSortType = eSortTool.Attack;
			TToolListManager.Self.mUI.SetState(eShowTool.Weapon);
			TToolListManager.Self.mUI.SetTab(iIdx);
		}
		else if (iIdx == 1)
		{
			TToolListManager.Self.mUI.mSortType = eSortTool.HitPoint;
			TToolListManager.Self.mUI.SetState(eShowTool.Armor);
			TToolListManager.Self.mUI.SetTab(iIdx);
		}
		else if (iIdx == 2)
		{
			TToolListManager.Self.mUI.mSortType = eSortTool.Regen;
			TToolListManager.Self.mUI.SetState(eShowTool.Props);
			TToolListManager.Self.mUI.SetTab(iIdx);
		}
		else if (iIdx == 3)
		{
			// The sub weapon slot opens only when GMark.Is reports flag 2 in the soldier's Mark2.
			// Otherwise message 330019 is shown and the panel stays.
			if (!GMark.Is(mSoldierData.Mark2, 2))
			{
				MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(330019), string.Empty, null);
				return;
			}
			TToolListManager.Self.mUI.mSortType = eSortTool.Attack;
			TToolListManager.Self.mUI.SetState(eShowTool.SubWeapon);
			TToolListManager.Self.mUI.SetTab(iIdx);
		}

		// Finds the soldier in ItemAy by NumStack, then ID; a NumStack match with another ID is
		// logged and scanning continues. If nothing matches, SetSoldier is skipped and
		// mNowSoldierItemIdx keeps its old value, yet the list still opens.
		for (int i = 0; i < GManData.mPlayer.ItemAy.Length; i++)
		{
			if (mSoldierData.NumStack == GManData.mPlayer.ItemAy[i].NumStack)
			{
				if (mSoldierData.ID == GManData.mPlayer.ItemAy[i].ID)
				{
					mNowSoldierItemIdx = i;
					TToolListManager.Self.mUI.SetSoldier(mNowSoldierItemIdx);
					break;
				}
				else
				{
					Debug.Log("流水號ID不符");
				}
			}
		}
		

		TToolListManager.Self.mUI.gameObject.SetActive(true);
		UnShow();
        TMainUIManger.Self.mUI.RetrunBack(TToolListManager.Self.mUI.gameObject, "SoldierMenuToToolList");
	}

	/// <summary>
	/// Call before SoldierListToSoldierTool or ToolListToSoldierTool, since SetContent reads this
	/// soldier.
	/// </summary>
	public void SetData(TSaveItem iSoldierData)
	{
		mSoldierData = iSoldierData;
	}

	/// <summary>
	/// Target of the second button registered by BackBtn in both show coroutines.
	/// </summary>
	private void ResetEvent()
	{
		int aSoldierIdx = -1;
		// The same NumStack-then-ID lookup as ChangeToolEvent. It stores the index
		// SetDataChangeFinish will later clear. If nothing matches, nothing is sent.
		for (int aidx = 0; aidx < GManData.mPlayer.ItemAy.Length; aidx++)
		{
			if (mSoldierData.NumStack == GManData.mPlayer.ItemAy[aidx].NumStack)
			{
				if (mSoldierData.ID == GManData.mPlayer.ItemAy[aidx].ID)
				{
					mSoldierIdx = aidx;
					aSoldierIdx = aidx;
					break;
				}
				else
				{
					Debug.Log("流水號ID不符");
				}
			}
		}
		// Without a match, no message is sent and mSendCount keeps its old value.
		if (aSoldierIdx < 0) return;

		// Counts messages so SetDataChangeFinish can wait for the same number of replies. For
		// example, with a weapon and a sub weapon equipped, the slot 0 message plus the Equip2
		// message give mSendCount 2.
		mSendCount = 0;

		for (int iIdx = 0; iIdx < 3; ++iIdx)
		{
			if (mSoldierData.EquipAy[iIdx] != 0)
			{
				++mSendCount;
				// Main slots send arguments 2, the slot index and 1; the sub weapon sends 4 and
				// slot 3.
				GMsgSoliderItem.Send_ItemEquip_Msg((ushort)aSoldierIdx, 2, (byte)iIdx, 1);
			}
		}
		if (mSoldierData.Equip2 != 0)
		{
			++mSendCount;
			GMsgSoliderItem.Send_ItemEquip_Msg((ushort)aSoldierIdx, 4, 3, 1);
		}
	}

	/// <summary>
	/// Called once per reply, and returns until mRecCount equals mSendCount. With mSendCount 2, the
	/// first reply leaves mRecCount at 1 and returns; the second reaches 2, resets mRecCount to 0
	/// and applies the change.
	/// </summary>
	public void SetDataChangeFinish()
	{
		++mRecCount;
		if (mSendCount != mRecCount)
		{
			return;
		}

		mRecCount = 0;
		// For each filled main slot, the equipped item's Mark is passed by reference to GMark.Is
		// with flag 0 and false. Only then is the slot zeroed in the ItemAy entry ResetEvent
		// found, because zeroing first would lose which EItemAy entry to update.
		for (int i = 0; i < 3; ++i)
		{
			if (GManData.mPlayer.ItemAy[mSoldierIdx].EquipAy[i] == 0)
			{
				continue;
			}

			GMark.Is(ref GManData.mPlayer.EItemAy[GManData.mPlayer.ItemAy[mSoldierIdx].EquipAy[i]-1].Mark, 0, false);

			GManData.mPlayer.ItemAy[mSoldierIdx].EquipAy[i] = 0;
		}

		// The sub weapon is handled the same way, and mSoldierData.Equip2 is zeroed too, so the
		// SetContent rerun below sees an empty slot.
		if (GManData.mPlayer.ItemAy[mSoldierIdx].Equip2 != 0)
		{
			GMark.Is(ref GManData.mPlayer.EItemAy[GManData.mPlayer.ItemAy[mSoldierIdx].Equip2-1].Mark, 0, false);

			GManData.mPlayer.ItemAy[mSoldierIdx].Equip2 = 0;
			mSoldierData.Equip2 = 0;
		}

		// The soldier list row at mSoldierIdx is refreshed only when the list manager exists;
		// SetContent then redraws this panel.
		if (TSoldierListManager.Self != null)
		{
			MGameSys.DoStartCoroutine(TSoldierListManager.Self.mUI.UpdateOne(mSoldierIdx));
		}

		MGameSys.DoStartCoroutine(SetContent());
	}

	/// <summary>
	/// Callback from Show in ShowProcess. While GameMark flag 1 is unset, it moves the new-user
	/// guide from Lobby_Step_Run2_7 to Lobby_Step_Run2_8, and leaves any other step alone.
	/// </summary>
	public void ShowFinish()
	{
        if (!GMark.Is(GManData.mPlayer.GameMark, 1))
        {
            if (MNewUserGuide.Self.mStep == MNewUserGuide.NewUserGuideStep.Lobby_Step_Run2_7)
            {
                MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.Lobby_Step_Run2_8;
            }
        }
	}
}

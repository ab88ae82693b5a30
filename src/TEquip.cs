/*
 * Loads equipment rows keyed by ID and turns an equipped item into a 13-slot attribute array.
 * GetEquipAttr adds the equipment's base value, then the refine bonus from TWeaponRefineData for
 * the item's AddLv, then scales for locked items. TWeaponRefineData must be loaded before it is
 * called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--                                                                     <<< Equip >>>
public class TEquip
{
	public	static	TEquip	Self;
	

	public	TSortMgr<TFileEquipDataC>	mData;


	public	TEquip()
	{
		Self = this;
	}


	public	static	IEnumerator Init()
	{
		yield return true;

		if (Self != null)	yield break;

		Self = new TEquip();

		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Equip, Self.Finish));
	}

	
	public	static	IEnumerator Free()
	{
		yield return true;

		Self = null;
	}

	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{

		yield return true;

		TFileEquipDataC[] aDataAry = iBundle.XmlToData< TFileEquipDataC[] >("SangoGemEquipItemC");
		GAssetDLoad.FreeBundle(CBundle.Equip);
		
		mData = new TSortMgr<TFileEquipDataC>();
        
		foreach (TFileEquipDataC aData in aDataAry)
		{
			if (mData.Add(aData.ID, aData) == -1)
				Debug.Log("TFileEquipDataC ID " + aData.ID + " repeat");
		}

	} // function: Finish()


	/// <summary>
	/// Slots are indexed by PKind, so only the slot for the item's PKind can become non-zero. An
	/// item with ID 0 yields an all-zero array without touching the tables.
	/// </summary>
	public	int[] GetEquipAttr(TPushFightEquip iItem)
	{
		if (iItem.ID == 0)		return new int[13];

		TFileEquipDataC aEquipData = mData.FindData(iItem.ID);

		int[] aParameter = new int[13];
		aParameter[(int)aEquipData.PKind] += aEquipData.AValue;

		TWeaponRefineStatusAdd aAddData = TWeaponRefineData.Self.mWeaponRefineData.FindData(iItem.AddLv);
		// TotalBonus is 0-based while PKind starts at 1, hence the -1. With PKind 3, it reads
		// TotalBonus[2]; PKind 0 has no refine bonus.
		if (aEquipData.PKind > 0 && (int)aEquipData.PKind <= aAddData.TotalBonus.Length)
		{
			aParameter[(int)aEquipData.PKind] += aAddData.TotalBonus[(int)aEquipData.PKind - 1];
		}

		// Locked items multiply the sum by PuzzleConst.FlashCardTimes and round half up. For
		// example, a sum of 11 with a factor of 1.5 gives FloorToInt(16.5 + 0.5) = 17.
		if(GMark.Is(iItem.Mark, (int)EitemMark.Lock))
			aParameter[(int)aEquipData.PKind] = Mathf.FloorToInt(aParameter[(int)aEquipData.PKind] * PuzzleConst.FlashCardTimes + 0.5f );

		return aParameter;
	} // function: GetEquipAttr()

} // class: TEquip

/*
 * Loads monster rows keyed by ID and resolves a monster's special attack animation. GetSpAtk uses
 * the monster's own AKA when its WID is 0 and otherwise reads the AtkAnim of that equipment from
 * TEquip. TEquip must therefore be loaded for monsters with a WID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--                                                                     <<< Monster >>>
public class TFileMonster
{
	public	static	TFileMonster	Self;


	public	TSortMgr<TFileMonsterDataC>	mMonster;


	public	TFileMonster()
	{
		Self = this;
	}


	public	static IEnumerator Init()
	{
		yield return true;

		if (Self != null) yield break;

		Self = new TFileMonster();

		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Monster, Self.FinishMonster));
	}

	
	public	static	IEnumerator Free()
	{
		yield return true;
		
		Self = null;
	}

	IEnumerator FinishMonster(UnityEngine.Object[] iBundle)
	{
		
		yield return true;

		TFileMonsterDataC[] aMonsterAy = iBundle.XmlToData< TFileMonsterDataC[] >("SangoGemMonsterC");
		GAssetDLoad.FreeBundle(CBundle.Monster);

		mMonster = new TSortMgr<TFileMonsterDataC>();
        
		foreach (TFileMonsterDataC aM in aMonsterAy)
		{
			if (mMonster.Add(aM.ID, aM) == -1)
				Debug.Log("TFileMonsterDataC ID " + aM.ID + " repeat");
		}
	} //function: FinishMonster()

	/// <summary>
	/// 取得特殊攻擊動作
	/// </summary>
	/// <returns>The sp atk.</returns>
	/// <param name="aNpcID">A npc I.</param>
	public	byte	  GetSpAtk(int aNpcID)
	{
		TFileMonsterDataC	aMonster = mMonster.FindData(aNpcID);

		// A WID of 0 returns AKA directly. Any other WID is looked up as an equipment ID.
		if (aMonster.WID == 0)
		{
			return aMonster.AKA;
		}
		else
		{
			return	TEquip.Self.mData.FindData(aMonster.WID).AtkAnim;
		}
	} //function: GetSpAtk

} //class: TFileMonster

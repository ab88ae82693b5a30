/*
 * Loads the mission bonus-time table keyed by MID, once, through Init and Finish.
 * TFileWar.Clearance reads this table by war ID, so it has to be loaded before a clear is
 * recorded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--                                                             <<< Mission Bonus Time C >>>
public class TFileMBonusTime
{
	public	static	TFileMBonusTime	Self;

	public	TSortMgr<TFileMissonBonusTimeC>		mData;


	public	TFileMBonusTime()
	{
	}


	public	static	IEnumerator Init()
	{
		yield return true;

		if (Self != null)	yield break;

		Self = new TFileMBonusTime();

		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemMBonusTimeC, Self.Finish));
	}

	

	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{

		yield return	true;

		TFileMissonBonusTimeC[]	aDataAy = iBundle.XmlToData< TFileMissonBonusTimeC[] >("SangoGemMBonusTimeC");

		GAssetDLoad.FreeBundle(CBundle.SangoGemMBonusTimeC);

		mData = new TSortMgr<TFileMissonBonusTimeC>();

		foreach (TFileMissonBonusTimeC aData in aDataAy)
		{
			// A repeated MID is only logged and the loop moves on.
			if (mData.Add(aData.MID, aData) == -1)
				Debug.Log("TFileSkill ID " + aData.MID + " repeat");
		}

		aDataAy = null;
	} //function: Finish()

} //class: TFileMBonusTime

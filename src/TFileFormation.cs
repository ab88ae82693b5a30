/*
 * Loads formation rows keyed by ID and expands one formation level into a 28-byte array indexed by
 * eHand values. GetFmtLvDataAry selects the level's TSubFormation from the row's SUB array. It
 * then copies each field into the slot named by the matching eHand member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//--                                                                     <<< Formation >>>
public class TFileFormation
{
	public	static	TFileFormation	Self;

	public	TSortMgr<TFileFormationDataC>	mFormation;


	public	TFileFormation()
	{
		Self = this;
	}


	public	static IEnumerator Init()
	{
		yield return true;

		if (Self != null) yield break;

		Self = new TFileFormation();
		
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Formation, Self.Finish));
	}

	
	public	static	IEnumerator Free()
	{
		yield return true;

		Self = null;
	}

	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{

		yield return true;

		TFileFormationDataC[] aFormationAy = iBundle.XmlToData< TFileFormationDataC[] >("SangoGemFormationC");
		GAssetDLoad.FreeBundle(CBundle.Formation);
		
		mFormation = new TSortMgr<TFileFormationDataC>();

		foreach (TFileFormationDataC aF in aFormationAy)
		{
			if (mFormation.Add(aF.ID, aF) == -1)
				Debug.Log("TFileFormationDataC ID " + aF.ID + " repeat");
		}

	} //function: Finish()

    /// <summary>
    /// Levels count from 1 while SUB counts from 0, so level 1 reads SUB[0]. Levels past the last
    /// entry clamp to it: with five SUB entries, level 9 becomes index 8 and is then clamped to 4.
    /// Level 0 or below returns all zeros.
    /// </summary>
    public byte[] GetFmtLvDataAry(int aID, int aLv)
    {
        TFileFormationDataC aData = mFormation.FindData(aID);
        byte[] aPick = new byte[28];

        if (aLv <= 0)
        {
            for (int i = 0; i < 28; i++)
                aPick[i] = 0;
            return aPick;
        }


        aLv--;
        if (aLv > aData.SUB.GetUpperBound(0))
            aLv = aData.SUB.GetUpperBound(0);

        TSubFormation aSub = aData.SUB[aLv];
        // At most 22 of the 28 slots are written below, and every other slot keeps the zero it was
        // created with.
        aPick[(int)eHand.DefWod] = aSub.WOD;
        aPick[(int)eHand.DefFir] = aSub.FIR;
        aPick[(int)eHand.DefWtr] = aSub.WTR;
        aPick[(int)eHand.DefLgt] = aSub.LGT;
        aPick[(int)eHand.DefDrk] = aSub.DRK;
        aPick[(int)eHand.DefHet] = aSub.HET;
        aPick[(int)eHand.DefRnd] = aSub.RND;

        aPick[(int)eHand.DefSsHu] = aSub.SSHU;
        aPick[(int)eHand.DefSsWei] = aSub.SWEI;
        aPick[(int)eHand.DefSsWu] = aSub.SWU;
        aPick[(int)eHand.DefSsOther] = aSub.SOTHER;

        aPick[(int)eHand.BasWod] = aSub.BWOD;
        aPick[(int)eHand.BasFir] = aSub.BFIR;
        aPick[(int)eHand.BasWtr] = aSub.BWTR;
        aPick[(int)eHand.BasLgt] = aSub.BLGT;
        aPick[(int)eHand.BasDrk] = aSub.BDRK;
        aPick[(int)eHand.BasHet] = aSub.BHET;
        aPick[(int)eHand.BasRnd] = aSub.BRND;

        aPick[(int)eHand.BasHu] = aSub.SHU;
        aPick[(int)eHand.BasWei] = aSub.WEI;
        aPick[(int)eHand.BasWu] = aSub.WU;
        aPick[(int)eHand.BasOther] = aSub.OTHER;

        return aPick;
    } //function: GetFmtLvDataAry()

} //class: TFileFormation

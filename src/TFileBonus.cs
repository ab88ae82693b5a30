/*
 * Loads the bonus-prize table from its bundle once and exposes it as mData keyed by ID. Init
 * creates the shared instance and starts the load. Finish parses the XML rows, frees the bundle
 * and builds the table, logging any repeated ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--                                                             <<< Bonus Prize C >>>
public class TFileBonus
{
	public	static	TFileBonus	Self;

	public	TSortMgr<TFileBonusPrizeDataC>		mData;


	public	TFileBonus()
	{
		Self = this;
	}


	public	static	IEnumerator Init()
	{
		yield return true;

		if (Self != null)	yield break;

		Self = new TFileBonus();

		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemBonusPrizeC, Self.Finish));
	}

	
	public	static	IEnumerator Free()
	{
		yield return	true;

		Self = null;
	}

	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{

		yield return	true;

		TFileBonusPrizeDataC[]	aDataAry = iBundle.XmlToData< TFileBonusPrizeDataC[] >("SangoGemBonusPrizeC");

		GAssetDLoad.FreeBundle(CBundle.SangoGemBonusPrizeC);

		// mData is null before this point, so readers need Init to have completed.
		mData = new TSortMgr<TFileBonusPrizeDataC>();

		foreach (TFileBonusPrizeDataC aData in aDataAry)
		{
			if (mData.Add(aData.ID, aData) == -1)
				Debug.Log("TFileBonusPrizeDataC ID " + aData.ID + " repeat");
		}

	} //function: Finish()

} //class: TFileBonus

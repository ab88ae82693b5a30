/*
 * Loads the DM monster table from its bundle once and exposes it as mDMMon keyed by ID. Init
 * creates the shared instance and starts the load. Finish parses the XML rows, frees the bundle
 * and builds the table, logging any repeated ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--                                                                     <<< DM Monster >>>
public class TFileDMMon
{
	public	static	TFileDMMon	Self;


	public	TSortMgr<TFileDMMonsterDataC>	mDMMon;


	public	TFileDMMon()
	{
		Self = this;
	}


	public	static IEnumerator Init()
	{
		yield return true;

		if (Self != null) yield break;

		Self = new TFileDMMon();

		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.DMMon, Self.Finish));
	}

	
	public	static	IEnumerator Free()
	{
		yield return true;

		Self = null;
	}

	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{
		
		yield return true;

		TFileDMMonsterDataC[] aDMMonAy = iBundle.XmlToData<TFileDMMonsterDataC[] >("SangoGemDMMonsterC");
		
		GAssetDLoad.FreeBundle(CBundle.DMMon);

		// mDMMon stays null until here, so readers must wait for Init to finish.
		mDMMon = new TSortMgr<TFileDMMonsterDataC>();
        
		foreach (TFileDMMonsterDataC aM in aDMMonAy)
		{
			if (mDMMon.Add(aM.ID, aM) == -1)
				Debug.Log("TFileDMMonsterDataC ID " + aM.ID + " repeat");
		}
		

	} //function: Finish()

} //class: TFileDMMon

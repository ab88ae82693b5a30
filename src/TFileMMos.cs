/*
 * Loads the M monster table from its bundle once and exposes it as mMMon keyed by ID. Init creates
 * the shared instance and starts the load, and FinishMMon builds the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--                                                                     <<< M Mosnter >>>
public class TFileMMos
{
	public	static	TFileMMos	Self;


	public	TSortMgr<TFileMMonDataC>	mMMon;


	public	TFileMMos()
	{
		Self = this;
	}
	

	public	static	IEnumerator Init()
	{
		yield return true;

		if (Self != null)	yield break;

		Self = new TFileMMos();

		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.MMos, Self.FinishMMon));
	}

	public	static	IEnumerator Free()
	{
		yield return true;
		
		Self = null;
	}

	/// <summary>
	/// This callback parses and builds the table before its only yield, so the table exists after
	/// the coroutine's first step.
	/// </summary>
	IEnumerator FinishMMon(UnityEngine.Object[] iBundle)
	{
		TFileMMonDataC[] aMMonAy = iBundle.XmlToData< TFileMMonDataC[] >("SangoGemMMosC");
		GAssetDLoad.FreeBundle(CBundle.MMos);

		mMMon = new TSortMgr<TFileMMonDataC>();
        
		foreach (TFileMMonDataC aM in aMMonAy)
		{
			if (mMMon.Add(aM.ID, aM) == -1)
				Debug.Log("mMMos ID " + aM.ID + " repeat");
		}

		yield return true;
	} //function: FinishMMon()

} //class: TFileMMos

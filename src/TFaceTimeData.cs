/*
 * Loads the face-time table from its bundle once and exposes it as mData keyed by ID. Init creates
 * the shared instance and starts the load. Finish parses the XML, frees the bundle and builds the
 * table, logging any repeated ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--                                                                     <<< FaceTime >>>
public class TFaceTimeData
{
	public	static	TFaceTimeData	Self;
	
	public TSortMgr<TFaceTime> mData;


	public	 TFaceTimeData()
	{
		Self = this;
	}


	public	static IEnumerator Init()
	{
		yield return true;

		if (Self != null) yield break;

		Self = new TFaceTimeData();
		
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.FaceTime, Self.Finish));
	}

	
	public	static	IEnumerator Free()
	{
		yield return true;

		Self = null;
	}

	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{
		
		yield return true;

		TFaceTime[] aDataAry = iBundle.XmlToData< TFaceTime[] >("SangoGemFaceTime");
		
		GAssetDLoad.FreeBundle(CBundle.FaceTime);

		// mData stays null until this line runs, so readers must wait for Init to complete.
		mData = new TSortMgr<TFaceTime>();
        
		foreach (TFaceTime aData in aDataAry)
		{
			if (mData.Add(aData.ID, aData) == -1)
				Debug.Log("TFaceTime ID " + aData.ID + " repeat");
		}
		
	} //function: Finish()

} //class: TFaceTimeData

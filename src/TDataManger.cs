/*
 * Loads the bundle-path table into mNGUIDataAy, a dictionary keyed by each entry's PA field. Init
 * starts the load once, and FinishBundleData fills the dictionary when the bundle arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TDataManger
{
	public static TDataManger Self;
	
	public Dictionary<string ,TNGUI_BundleDataType> mNGUIDataAy ;

	public TDataManger()
	{
		Self = this;
		mNGUIDataAy = new Dictionary<string,TNGUI_BundleDataType>();

	}
	
	public static IEnumerator Init()
	{		
		yield return true;
		
		if (Self != null) yield break;
		
		Self = new TDataManger();

		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Data, Self.FinishBundleData));
	}
	
	public static IEnumerator Free()
	{
		if ( Self == null)
			yield break;
		
		yield return true;

		GAssetDLoad.FreeBundle(CBundle.Data);

		Self = null;
	}
	
	IEnumerator FinishBundleData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		TNGUI_BundleDataType[] aDataAy = iBundle.XmlToData<TNGUI_BundleDataType[]>("BundlePath_SangoGemC");
		
		GAssetDLoad.FreeBundle(CBundle.Data);

		for(int i=0;i<aDataAy.Length;i++)
		{
			// Dictionary.Add throws on a repeated key, so a duplicate PA in the data stops the
			// fill at that row.
			mNGUIDataAy.Add(aDataAy[i].PA ,aDataAy[i]);
		}
	}


}

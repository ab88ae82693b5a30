/*
 * Loads the dragon-card table keyed by Index and answers point and jewel-count lookups, returning
 * 0 for unknown indices. Init starts the load once. Finish then replaces the empty table built by
 * the private constructor with one filled from the bundle's XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TDragonCardManager
{
	public static TDragonCardManager Self;
	
	private TSortMgr<TDragonCardData> mData;
	
	private TDragonCardManager()
	{
		mData = new TSortMgr<TDragonCardData>();
	}
	
	public static IEnumerator Init()
	{
		if (Self != null) yield break;
		Self = new TDragonCardManager();
		
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemDragonCard, Self.Finish));
	}
	
	public static IEnumerator Free()
	{
		yield return true;
		
		Self = null;
	}
	
	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{
		yield return true;
		
		TDragonCardData[] aDataAy = iBundle.XmlToData<TDragonCardData[]>("SangoGemDragonCard");
		GAssetDLoad.FreeBundle(CBundle.SangoGemDragonCard);
		
		mData = new TSortMgr<TDragonCardData>();
		
		foreach (TDragonCardData aData in aDataAy)
		{
			if (mData.Add(aData.Index, aData) == -1)
				Debug.Log("TDragonCardData Index " + aData.Index + " repeat");
		}
	}
	
	public int GetCardPoint(int iIndex)
	{
		if (mData.IsHave(iIndex))
		{
			return mData.FindData(iIndex).Point;
		}
		else
		{
			return 0;
		}
	}
	
	public int GetJewelCount(int iIndex)
	{
		int aCount = 0;
		
		if (mData.IsHave(iIndex))
		{
			// The jewel column depends on the store build in CSystem.AndroidCash. Debug and TW
			// builds read JewelCountTW, HK builds read JewelCountHK, and every other value falls
			// back to the TW column.
			switch(CSystem.AndroidCash)
			{
			case eStoreVersion.AndroidDebug:
			case eStoreVersion.AndroidTW:
				TDragonCardData aDataTW = mData.FindData(iIndex);
				aCount = aDataTW.JewelCountTW;
				break;
			case eStoreVersion.AndroidHK:
				TDragonCardData aDataHK = mData.FindData(iIndex);
				aCount = aDataHK.JewelCountHK;
				break;
			default:
				aCount = mData.FindData(iIndex).JewelCountTW;
				break;
			}

			return aCount;
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// Until Finish swaps in the loaded table, this counts the constructor's empty one.
	/// </summary>
	public int GetDataLength()
	{
		return mData.Count;
	}
}

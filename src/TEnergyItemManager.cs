/*
 * Loads the energy-item table keyed by Index and reports each item's ReplyCount. The private
 * constructor gives lookups an empty table to query until Finish swaps in the one built from the
 * bundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TEnergyItemManager
{
	public static TEnergyItemManager Self;
	
	private TSortMgr<TEnergyItemData> mData;
	
	private TEnergyItemManager()
	{
		mData = new TSortMgr<TEnergyItemData>();
	}
	
	public static IEnumerator Init()
	{
		if (Self != null) yield break;
		Self = new TEnergyItemManager();
		
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemEnergyItem, Self.Finish));
	}
	
	public static IEnumerator Free()
	{
		yield return true;
		
		Self = null;
	}
	
	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{
		yield return true;
		
		TEnergyItemData[] aDataAy = iBundle.XmlToData<TEnergyItemData[]>("SangoGemEnergyItem");
		GAssetDLoad.FreeBundle(CBundle.SangoGemEnergyItem);
		
		mData = new TSortMgr<TEnergyItemData>();
		
		foreach (TEnergyItemData aData in aDataAy)
		{
			if (mData.Add(aData.Index, aData) == -1)
				Debug.Log("TEnergyItemData Index " + aData.Index + " repeat");
		}
	}
	
	/// <summary>
	/// An index with no row returns 0 instead of failing.
	/// </summary>
	public int GetReplyCount(int iIndex)
	{
		if (mData.IsHave(iIndex))
		{
			return mData.FindData(iIndex).ReplyCount;
		}
		else
		{
			return 0;
		}
	}

}

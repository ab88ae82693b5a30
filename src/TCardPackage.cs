/*
 * Loads the card-package table from its asset bundle once and answers lookups by define kind. Init
 * creates the shared instance in Self and starts the bundle load on MGameSys. The loader hands the
 * bundle's objects to Finish, which parses the XML array, frees the bundle and fills a sorted
 * table keyed by DefineKind. Both getters read that table, which stays null until Finish has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class TCardPackage
{
	public static TCardPackage Self;

	private TSortMgr<TCardPackageData> mData;

	public TCardPackage()
	{
	}

	public static IEnumerator Init()
	{
		// A second Init while an instance exists returns at once, so the bundle is not requested
		// again.
		if (Self != null) yield break;

		Self = new TCardPackage();

		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemCardPackage, Self.Finish));
	}

	public static IEnumerator Free()
	{
		yield return true;

		Self = null;
	}

	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{
		yield return true;

		TCardPackageData[] aDataAy = iBundle.XmlToData<TCardPackageData[]>("SangoGemCardPackage");

		GAssetDLoad.FreeBundle(CBundle.SangoGemCardPackage);

		

		mData = new TSortMgr<TCardPackageData>();

		foreach (TCardPackageData aData in aDataAy)
		{
			// When Add returns -1 for a DefineKind already in the table, the row is only logged
			// and the loop moves on.
			if (mData.Add(aData.DefineKind, aData) == -1)
				Debug.Log("TCardPackageData DefineKind " + aData.DefineKind + " repeat");
		}

	}

	/// <summary>
	/// Because rows are keyed by DefineKind, a present kind returns its own integer value. A kind
	/// with no row returns 0.
	/// </summary>
	public int GetDefineKind(eDefineKind iKind)
	{
		if (mData.IsHave((int)iKind))
			return mData.FindData((int)iKind).DefineKind;
		else
			return 0;
	}

	/// <summary>
	/// iIndex picks one of the twenty CardPackage_N fields, counting from 1, so iIndex 3 returns
	/// CardPackage_3 of the kind's row. Index 0, negative indices, indices above 20 and kinds with
	/// no row all return 0.
	/// </summary>
	public byte GetCardPackage(eDefineKind iKind,int iIndex)
	{
		if (mData.IsHave((int)iKind))
		{				
			if (iIndex == 1)
				return mData.FindData((int)iKind).CardPackage_1;
			else if (iIndex == 2)
				return mData.FindData((int)iKind).CardPackage_2;
			else if (iIndex == 3)
				return mData.FindData((int)iKind).CardPackage_3;
			else if (iIndex == 4)
				return mData.FindData((int)iKind).CardPackage_4;
			else if (iIndex == 5)
				return mData.FindData((int)iKind).CardPackage_5;
			else if (iIndex == 6)
				return mData.FindData((int)iKind).CardPackage_6;
			else if (iIndex == 7)
				return mData.FindData((int)iKind).CardPackage_7;
			else if (iIndex == 8)
				return mData.FindData((int)iKind).CardPackage_8;
			else if (iIndex == 9)
				return mData.FindData((int)iKind).CardPackage_9;
			else if (iIndex == 10)
				return mData.FindData((int)iKind).CardPackage_10;
			else if (iIndex == 11)
				return mData.FindData((int)iKind).CardPackage_11;
			else if (iIndex == 12)
				return mData.FindData((int)iKind).CardPackage_12;
			else if (iIndex == 13)
				return mData.FindData((int)iKind).CardPackage_13;
			else if (iIndex == 14)
				return mData.FindData((int)iKind).CardPackage_14;
			else if (iIndex == 15)
				return mData.FindData((int)iKind).CardPackage_15;
			else if (iIndex == 16)
				return mData.FindData((int)iKind).CardPackage_16;
			else if (iIndex == 17)
				return mData.FindData((int)iKind).CardPackage_17;
			else if (iIndex == 18)
				return mData.FindData((int)iKind).CardPackage_18;
			else if (iIndex == 19)
				return mData.FindData((int)iKind).CardPackage_19;
			else if (iIndex == 20)
				return mData.FindData((int)iKind).CardPackage_20;
			else
				return 0;
		}
		else
			return 0;

	}


}

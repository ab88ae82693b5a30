/*
 * Holds the define-parameter table as a plain array, loaded once from its bundle through Init and
 * Finish. Each getter indexes mDataAy directly by the enum value, so row N of the XML must
 * describe kind N.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class TDefineParmMgr
{
	public static TDefineParmMgr Self;

	public TDefineParamData[] mDataAy;

	public TDefineParmMgr()
	{
		Self = this;
	}

	public static IEnumerator Init()
	{
		yield return true;

		if (Self != null) yield break;

		Self = new TDefineParmMgr();

		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemDefineParm, Self.Finish));
	}

	public static IEnumerator Free()
	{
		yield return true;

		Self = null;
	}

	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{
		yield return true;

		mDataAy = iBundle.XmlToData<TDefineParamData[]>("SangoGemDefineParm");

		GAssetDLoad.FreeBundle(CBundle.SangoGemDefineParm);
	}

	/// <summary>
	/// There is no bounds check: a kind past the array's end throws, and calling before Finish
	/// stores the array throws as well.
	/// </summary>
	public byte IsOpen(eDefineKind iKind)
	{
		return mDataAy[(int)iKind].IsOpen;
	}

	public byte IsPlayMoreOpen(eDefineKind iKind)
	{
		return mDataAy[(int)iKind].IsPlayMoreOpen;
	}

	public string GetEvaluateID(eDefineKind iKind)
	{
		return mDataAy[(int)iKind].EvaluateID;
	}

	public string GetPlayMoreUrl(eDefineKind iKind)
	{
		return mDataAy[(int)iKind].PlayMoreUrl;
	}

}

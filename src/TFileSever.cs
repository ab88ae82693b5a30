/*
 * Loads the server table into the plain array mDataAy once through Init and Finish. Callers read
 * the array directly, and it is null until Finish runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--                                                                     <<< Sever C >>>
public class TFileSever
{
	public	static	TFileSever	Self;

	public	TSeverData[] mDataAy;

	public	TFileSever()
	{
		Self = this;
	}


	public	static IEnumerator Init()
	{
		yield return true;

		if (Self != null) yield break;

		Self = new TFileSever();
		
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemSever, Self.Finish));

	}

	
	public	static	IEnumerator Free()
	{
		yield return true;

		Self = null;
	}

	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{

		yield return true;

		mDataAy = iBundle.XmlToData<TSeverData[]>("SangoGemSever");
		GAssetDLoad.FreeBundle(CBundle.SangoGemSever);

	} //function: Finish()

} //class: TFileSever

/*
 * Loads the skill table from its bundle once and exposes it as mSkill keyed by ID. Init creates
 * the shared instance and starts the load. Finish parses the rows, frees the bundle and logs any
 * repeated ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--                                                                     <<< TSkill >>>
public class TFileSkill
{
	public	static	TFileSkill	Self;
	public TSortMgr<TFileSkillDataC> mSkill;


	public	 TFileSkill()
	{
	}


	public	static IEnumerator Init()
	{
		yield return true;

		if (Self != null)	yield break;

		Self = new TFileSkill();
		
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Skill, Self.Finish));
	}

	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{
		yield return true;

		TFileSkillDataC[] aDataAy = iBundle.XmlToData< TFileSkillDataC[] >("SangoGemSkillC");
		GAssetDLoad.FreeBundle(CBundle.Skill);

		mSkill = new TSortMgr<TFileSkillDataC>();
        
		foreach (TFileSkillDataC aData in aDataAy)
		{
			if (mSkill.Add(aData.ID, aData) == -1)
				Debug.Log("TFileSkill ID " + aData.ID + " repeat");
		}

		aDataAy = null;
	} //function: Finish()

} //class: TFileSkill

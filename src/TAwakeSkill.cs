using System.Collections;
using UnityEngine;

/// <summary>
/// Awake skill table keyed by the soldier (NpcID): Skill[1] is the leader skill a soldier takes once its bonus
/// points reach AwakeNum. Self is set only in Init; the table stays loaded.
/// </summary>
public class TAwakeSkill
{
	public static TAwakeSkill Self;
	public TSortMgr<TAwakeSkillData> mData;

	public static IEnumerator Init()
	{
		yield return true;
		if (Self != null) yield break;

		Self = new TAwakeSkill();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.AwakeSkill, Self.Finish));
	}

	IEnumerator Finish(Object[] iBundle)
	{
		yield return true;
		TAwakeSkillData[] aDataAy = iBundle.XmlToData<TAwakeSkillData[]>("SangoGemAwakeSkill");
		GAssetDLoad.FreeBundle(CBundle.AwakeSkill);

		mData = new TSortMgr<TAwakeSkillData>();
		foreach (TAwakeSkillData aData in aDataAy)
		{
			// A repeated soldier is logged and skipped.
			if (mData.Add(aData.NpcID, aData) == -1)
				Debug.Log("TAwakeSkill NpcID " + aData.NpcID + " repeat");
		}
	}
}

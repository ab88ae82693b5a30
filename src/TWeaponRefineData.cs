/*
 * Loads the WeaponRefineData bundle once, deserializes its SangoGemWeaponRefineStatusAddC XML into
 * TWeaponRefineStatusAdd records and files them in a TSortMgr by LV. Unlike the screen managers,
 * Init yields once before testing Self.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Weapon refine table keyed by refine level.
/// </summary>
public class TWeaponRefineData
{
	public static TWeaponRefineData Self;
	public TSortMgr<TWeaponRefineStatusAdd> mWeaponRefineData;

	public static IEnumerator Init()
	{
		yield return true;

		if (Self != null) yield break;

		Self = new TWeaponRefineData();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.WeaponRefineData, Self.Finish));
	}

	private IEnumerator Finish(UnityEngine.Object[] iBundle)
	{
		yield return true;

		TWeaponRefineStatusAdd[] aDataAy = iBundle.XmlToData<TWeaponRefineStatusAdd[]>("SangoGemWeaponRefineStatusAddC");
		GAssetDLoad.FreeBundle(CBundle.WeaponRefineData);

		mWeaponRefineData = new TSortMgr<TWeaponRefineStatusAdd>();
		foreach (TWeaponRefineStatusAdd aData in aDataAy)
		{
			// A result of -1 from Add is logged as a repeated LV, and the loop goes on with the
			// next record.
			if (mWeaponRefineData.Add(aData.LV, aData) == -1)
				Debug.Log("TWeaponRefineData LV " + aData.LV + " repeat");
		}
	}
}

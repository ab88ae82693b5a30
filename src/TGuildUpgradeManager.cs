using System.Collections;
using UnityEngine;

/// <summary>
/// The guild level table (SangoGemGuild), one row per level (LV 1 to 10): a row holds what reaching its level
/// needs, so GetData(n) gives the row of level n + 1, the next level of a building at level n.
/// </summary>
public class TGuildUpgradeManager
{
	public static TGuildUpgradeManager Self;
	public TSortMgr<TGuildUpgradeData> mData;

	public static IEnumerator Init()
	{
		yield return true;
		if (Self != null) yield break;

		Self = new TGuildUpgradeManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemGuild, Self.Finish));
	}

	public static IEnumerator Free()
	{
		yield return true;
		Self = null;
	}

	IEnumerator Finish(Object[] iBundle)
	{
		yield return true;
		TGuildUpgradeData[] aDataAy = iBundle.XmlToData<TGuildUpgradeData[]>("SangoGemGuild");
		GAssetDLoad.FreeBundle(CBundle.SangoGemGuild);

		mData = new TSortMgr<TGuildUpgradeData>();
		foreach (TGuildUpgradeData aData in aDataAy)
			mData.Add(aData.LV, aData);
	}

	/// <summary>
	/// The row of level iLv + 1 (empty past the last level).
	/// </summary>
	public TGuildUpgradeData GetData(int iLv)
	{
		return mData.FindData(iLv + 1);
	}
}

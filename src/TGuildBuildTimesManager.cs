using System.Collections;
using UnityEngine;

/// <summary>
/// The contribution table (SangoGemGuildBuildTimes), one row per contribution of a player (BuildNumber 1 to 20):
/// GetData(n) gives the row of the next contribution after n made, BuildNumber n + 1.
/// </summary>
public class TGuildBuildTimesManager
{
	public static TGuildBuildTimesManager Self;
	public TSortMgr<TGuildBuildTimesData> mData;

	public static IEnumerator Init()
	{
		yield return true;
		if (Self != null) yield break;

		Self = new TGuildBuildTimesManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemGuildBuildTimes, Self.Finish));
	}

	public static IEnumerator Free()
	{
		yield return true;
		Self = null;
	}

	IEnumerator Finish(Object[] iBundle)
	{
		yield return true;
		TGuildBuildTimesData[] aDataAy = iBundle.XmlToData<TGuildBuildTimesData[]>("SangoGemGuildBuildTimes");
		GAssetDLoad.FreeBundle(CBundle.SangoGemGuildBuildTimes);

		mData = new TSortMgr<TGuildBuildTimesData>();
		foreach (TGuildBuildTimesData aData in aDataAy)
			mData.Add(aData.BuildNumber, aData);
	}

	/// <summary>
	/// The row of contribution iCount + 1 (empty past the last).
	/// </summary>
	public TGuildBuildTimesData GetData(int iCount)
	{
		return mData.FindData(iCount + 1);
	}
}

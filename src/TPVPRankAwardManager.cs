using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The PVP rank award table (SangoGemPVPRankAward). A row's Rank is the last rank of its band: the band runs
/// from the previous row's Rank + 1 to this row's Rank. Rank 0 (no rank) and ranks past the last band get
/// nothing.
/// </summary>
public class TPVPRankAwardManager
{
	public static TPVPRankAwardManager Self;

	private TPVPRankAwardData[] mDataAy = new TPVPRankAwardData[0];

	public static IEnumerator Init()
	{
		yield return true;
		if (Self != null) yield break;

		Self = new TPVPRankAwardManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemPVPRankAward, Self.Finish));
	}

	public static IEnumerator Free()
	{
		yield return true;
		Self = null;
	}

	private IEnumerator Finish(UnityEngine.Object[] iBundle)
	{
		yield return true;
		TPVPRankAwardData[] aDataAy = iBundle.XmlToData<TPVPRankAwardData[]>("SangoGemPVPRankAward");
		GAssetDLoad.FreeBundle(CBundle.SangoGemPVPRankAward);
		if (aDataAy == null) yield break;

		Array.Sort(aDataAy, (a, b) => a.Rank.CompareTo(b.Rank));
		mDataAy = aDataAy;
	}

	/// <summary>
	/// The row of iRank's band; an empty row when there is none.
	/// </summary>
	public TPVPRankAwardData GetData(int iRank)
	{
		if (iRank > 0)
		{
			foreach (TPVPRankAwardData aData in mDataAy)
			{
				if (iRank <= aData.Rank)
					return aData;
			}
		}
		return new TPVPRankAwardData();
	}

	public int GetGBrand(int iRank) { return GetData(iRank).GBrand; }
	public int GetMoney(int iRank) { return GetData(iRank).Money; }
	public int GetSMoney(int iRank) { return GetData(iRank).SMoney; }
	public int GetReputation(int iRank) { return GetData(iRank).Reputation; }
	public int GetActiveGBrand(int iRank) { return GetData(iRank).ActiveGBrand; }
	public int GetActiveReputation(int iRank) { return GetData(iRank).ActiveReputation; }
}

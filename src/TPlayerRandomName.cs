using System.Collections;
using UnityEngine;

/// <summary>
/// The parts of the random names offered to a new player (table SangoGemRandomName): a name is a first part
/// and a second part. mFirstIndex and mSecondIndex count the rows that hold each part.
/// </summary>
public class TPlayerRandomName
{
	public static TPlayerRandomName Self;
	public TRandomNameData[] mDataAy;
	public int mFirstIndex;
	public int mSecondIndex;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TPlayerRandomName();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.RandomName, Self.Finish));
	}

	private IEnumerator Finish(UnityEngine.Object[] iBundle)
	{
		yield return true;
		mDataAy = iBundle.XmlToData<TRandomNameData[]>("SangoGemRandomName");
		GAssetDLoad.FreeBundle(CBundle.RandomName);
		foreach (TRandomNameData aData in mDataAy)
		{
			if (!string.IsNullOrEmpty(aData.FirstStr)) mFirstIndex++;
			if (!string.IsNullOrEmpty(aData.SecondStr)) mSecondIndex++;
		}
	}
}

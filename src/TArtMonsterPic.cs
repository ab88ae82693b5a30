using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Art table: for each art key (a monster's WPP, an equipment's IconName, "s" + a skill's ICN) the atlas
/// package that holds its picture.
/// </summary>
public class TArtMonsterPic
{
	public static TArtMonsterPic Self;

	public Dictionary<string, TArtMonsterPicData> mDataAy;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TArtMonsterPic();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.ArtMonsterPic, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		TArtMonsterPicData[] aDataAy = iBundle.XmlToData<TArtMonsterPicData[]>("SangoGemArtMonsterPic");
		GAssetDLoad.FreeBundle(CBundle.ArtMonsterPic);

		mDataAy = new Dictionary<string, TArtMonsterPicData>();
		foreach (TArtMonsterPicData aData in aDataAy)
		{
			if (mDataAy.ContainsKey(aData.SoldierBody))
				Debug.Log("TArtMonsterPicData " + aData.SoldierBody + " repeat");
			else
				mDataAy.Add(aData.SoldierBody, aData);
		}
	}
}

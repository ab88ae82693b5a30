using System.Collections;
using UnityEngine;

/// <summary>
/// The UI text table: one row per text id, one column per language; CSystem.cLanguage picks the column.
/// </summary>
public class TUITextManager
{
	public static TUITextManager Self;

	private TSortMgr<TUITextData> mText;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TUITextManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.UIText, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		TUITextData[] aDataAy = iBundle.XmlToData<TUITextData[]>("SangoGemUIText");
		GAssetDLoad.FreeBundle(CBundle.UIText);

		mText = new TSortMgr<TUITextData>();
		foreach (TUITextData aData in aDataAy)
		{
			if (mText.Add(aData.ID, aData) == -1)
				Debug.Log("TUITextManager ID " + aData.ID + " repeat");
		}
	}

	/// <summary>
	/// The text in the client's language; empty when the id has no row.
	/// </summary>
	public string GetUIText(int iID)
	{
		TUITextData aData = mText.FindData(iID);
		string aText;
		switch (CSystem.cLanguage)
		{
			case "EN": aText = aData.UIText_EN; break;
			case "KR": aText = aData.UIText_KR; break;
			case "JP": aText = aData.UIText_JP; break;
			case "SC": aText = aData.UIText_SC; break;
			default: aText = aData.UIText_TW; break;
		}
		return aText ?? string.Empty;
	}
}

/*
 * Loads history text entries keyed by LoadID and returns the text in the current language: EN
 * gives English, SC gives SimplifiedChinese, and every other code gives Chinese.
 */
using System.Collections;
using System.Collections.Generic;

public class TMonsterHistoryData
{
    public static TMonsterHistoryData Self;
    public TSortMgr<TMonsterHistory> mHistory;

    public TMonsterHistoryData()
    {
    }

    public static IEnumerator Init()
    {
        yield return true;

        if (Self != null) yield break;
        Self = new TMonsterHistoryData();

        yield return MGameSys.Self.StartCoroutine(
            GAssetDLoad.LoadAsset(CBundle.History, Self.Finish)
            );
    }

    IEnumerator Finish(UnityEngine.Object[] iBundle)
    {
        yield return true;
        TMonsterHistory[] aDataAy = iBundle.XmlToData<TMonsterHistory[]>("SangoGemMonsterHistory");
        // The bundle is CBundle.History, but the asset parsed inside it is named
        // "SangoGemMonsterHistory".
        GAssetDLoad.FreeBundle(CBundle.History);

        mHistory = new TSortMgr<TMonsterHistory>();
        foreach (TMonsterHistory aData in aDataAy)
        {
            if (mHistory.Add(aData.LoadID, aData) == -1)
            {
                UnityEngine.Debug.Log("TMonsterHistoryData ID " + aData.LoadID + " repeat");
            }
        }

        aDataAy = null;
    }

    public string FindHistory(int iID)
    {
        // There is no IsHave check before the fields are read, so callers must pass a LoadID that
        // was loaded.
        TMonsterHistory aHistory = mHistory.FindData(iID);
        switch (CSystem.cLanguage)
        {
            case "EN": return aHistory.English;
            case "SC": return aHistory.SimplifiedChinese;
            default: return aHistory.Chinese;
        }
    }
}

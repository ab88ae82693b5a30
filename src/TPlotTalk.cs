using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads dialogue lines keyed by ID and returns each line in the current language. TW and HK use
/// Chinese, SC and MA use SimplifiedChinese, EN uses English, TAI uses Thailand, KR uses Korea, ID
/// uses Indonesia, and any other code falls back to Chinese.
/// </summary>
public class TPlotTalk
{
    public static TPlotTalk Self;
    public TSortMgr<TPlotTalkData> mPlotTalk;    

    //-----------------------------------------------------------------------
    public TPlotTalk() { 
        Self = this; 
    }
    //-----------------------------------------------------------------------
    public static IEnumerator Init()
    {
        yield return true;

        if (Self != null) yield break;
        Self = new TPlotTalk();

        yield return MGameSys.Self.StartCoroutine(
            GAssetDLoad.LoadAsset(CBundle.PlotTalk, Self.FinishPlotTalk)
            );
    }
    //-----------------------------------------------------------------------
    public static IEnumerator Free()
    {
        yield return true;
        Self = null; 
    }
    //-----------------------------------------------------------------------
    private IEnumerator FinishPlotTalk(UnityEngine.Object[] iBundle)
    {
        yield return true;
        TPlotTalkData[] aPlotTalkAy = iBundle.XmlToData<TPlotTalkData[]>("SangoGemPlotTalk");
        GAssetDLoad.FreeBundle (CBundle.PlotTalk);
        
        mPlotTalk = new TSortMgr<TPlotTalkData>();
        foreach (TPlotTalkData aData in aPlotTalkAy)
        {
            // A repeated ID is only logged, with the repeated ID in the message.
            if(mPlotTalk.Add(aData.ID, aData) == -1){
                Debug.Log("TFileMonsterDataC ID " + aData.ID + " repeat");
            }
        }
    }
    public string GetWord(int iID)
    {
        // Each case calls FindData with no IsHave check first, so callers must pass an ID that was
        // loaded.
        switch (CSystem.cLanguage)
        {
            case "TW":
            case "HK":
                return mPlotTalk.FindData(iID).Chinese;
            case "SC":
            case "MA":
                return mPlotTalk.FindData(iID).SimplifiedChinese;
            case "EN":
                return mPlotTalk.FindData(iID).English;
            case "TAI":
                return mPlotTalk.FindData(iID).Thailand;
            case "KR":
                return mPlotTalk.FindData(iID).Korea;
            case "ID":
                return mPlotTalk.FindData(iID).Indonesia;
            default:
                return mPlotTalk.FindData(iID).Chinese;
        }
    }
}

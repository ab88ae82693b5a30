using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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
        foreach (TPlotTalkData aM in aPlotTalkAy)
        {
            if(mPlotTalk.Add(aM.ID, aM) == -1){
                Debug.Log("TFileMonsterDataC ID " + aM.ID + " repeat");
            }
        }
    }
    public string GetWord(int iID)
    {
        switch (CSystem.cLanguage)
        {
            case "TW":
            case "HK":
                TPlotTalkData aData1 = mPlotTalk.FindData(iID);
                return aData1.Chinese;
            case "SC":
            case "MA":
                TPlotTalkData aData2 = mPlotTalk.FindData(iID);
                return aData2.SimplifiedChinese;
            case "EN":
                TPlotTalkData aData3 = mPlotTalk.FindData(iID);
                return aData3.English;
            case "TAI":
                TPlotTalkData aData4 = mPlotTalk.FindData(iID);
                return aData4.Thailand;
            case "KR":
                TPlotTalkData aData5 = mPlotTalk.FindData(iID);
                return aData5.Korea;
            case "ID":
                TPlotTalkData aData6 = mPlotTalk.FindData(iID);
                return aData6.Indonesia;
            default:
                return mPlotTalk.FindData(iID).Chinese;
        }
    }
}

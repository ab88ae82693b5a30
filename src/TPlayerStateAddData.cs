/*
 * Loads player status bonus rows keyed by LV and returns the row for a given level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TPlayerStateAddData
{
    public static TPlayerStateAddData Self;
    public TSortMgr<TFilePlayerStatusAddC> mData;

    //-----------------------------------------------------------------------
    public TPlayerStateAddData() { 
        // Building an instance sets Self, so Init's assignment refers to the same object.
        Self = this; 
    }
    //-----------------------------------------------------------------------
    public static IEnumerator Init()
    {
        yield return true;

        if (Self != null) yield break;
        Self = new TPlayerStateAddData();

        // The callback named FinishPlotTalk parses this status bundle.
        yield return MGameSys.Self.StartCoroutine(
            GAssetDLoad.LoadAsset(CBundle.SangoGemPStatusAddC, Self.FinishPlotTalk)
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
        TFilePlayerStatusAddC[] aDataAy = iBundle.XmlToData<TFilePlayerStatusAddC[]>("SangoGemPStatusAddC");
        GAssetDLoad.FreeBundle (CBundle.SangoGemPStatusAddC);

        mData = new TSortMgr<TFilePlayerStatusAddC>();
        foreach (TFilePlayerStatusAddC aM in aDataAy)
        {
            // Rows are keyed by level, and a repeated level makes Add return -1. The value logged
            // is that LV, although the message reads as an ID.
            if (mData.Add(aM.LV, aM) == -1)
            {
                Debug.Log("TFileMonsterDataC ID " + aM.LV + " repeat");
            }
        }
    }
    //-----------------------------------------------------------------------
    public TFilePlayerStatusAddC GetData(int iID)
    {
        // The argument is used as an LV key.
        return mData.FindData(iID);
    }
}

/*
 * Loads war rows from a bundle, keeps them keyed by MID for FindWar, and groups them into a
 * three-level structure. Consecutive rows with the same Kind form a TFileWarKind. Inside that
 * group, consecutive rows sharing MWN form a TFileMainWarDataC, which holds their MIDs. The
 * grouping relies on row order: a Kind or MWN that reappears after a different value starts a new
 * group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TFileYYWar
{
    public static TFileYYWar Self;
    public TSortMgr<TFileYYWarDataC> mWar;
    public TFileWarKind[] mWarIDAy;	

    public TFileYYWar()
    {
    }
    //-----------------------------------------------------------------------
    public static IEnumerator Init()
    {
        yield return true;

        if (Self != null) yield break;
        Self = new TFileYYWar();

        yield return MGameSys.Self.StartCoroutine(
            GAssetDLoad.LoadAsset(CBundle.SangoGemYYWarC, Self.Finish)
            );
    }
    //-----------------------------------------------------------------------
    public static IEnumerator Free()
    {
        yield return true;

        // Drops the grouped kinds from the instance before the static reference is released.
        Self.mWarIDAy = null;
        Self = null; 
    }
    //-----------------------------------------------------------------------
    private IEnumerator Finish(UnityEngine.Object[] iBundle)
    {
        yield return true;
        TFileYYWarDataC[] aDataAy = iBundle.XmlToData<TFileYYWarDataC[]>("SangoGemYYWarC");
        GAssetDLoad.FreeBundle (CBundle.SangoGemYYWarC);

        mWar = new TSortMgr<TFileYYWarDataC>();
        foreach (TFileYYWarDataC aData in aDataAy)
        {
            // A -1 from Add marks a repeated MID, which is only logged. The row still takes part
            // in the grouping below, because it groups the raw array.
            if (mWar.Add(aData.MID, aData) == -1)
            {
                Debug.Log("TFileWar ID " + aData.MID + " repeat");
            }
        }

        mWarIDAy = AnalysisWarKind(aDataAy);
        aDataAy = null;
    }
    //-----------------------------------------------------------------------
    private TFileWarKind[] AnalysisWarKind(TFileYYWarDataC[] iDataAy)
    {
        List<TFileWarKind> aData = new List<TFileWarKind>();
        // AnalysisMainWar moves i by ref to the last row of the current kind, so the loop's i++
        // lands on the first row of the next kind. For kinds [1,1,2], i goes from 0 to 1 and then
        // 2, giving two groups.
        for (int i = 0; i < iDataAy.Length; i++)
        {
            TFileMainWarDataC[] aAy = AnalysisMainWar(ref i, iDataAy);
            TFileWarKind aKind = new TFileWarKind(aAy);
            aData.Add(aKind);
        }
        return aData.ToArray();
    }
    //-----------------------------------------------------------------------
    private TFileMainWarDataC[] AnalysisMainWar(ref int iNowIdx, TFileYYWarDataC[] iDataAy)
    {
        List<TFileMainWarDataC> aData = new List<TFileMainWarDataC>();
        // The group's key is the Kind of the row where it starts.
        int aKind = iDataAy[iNowIdx].Kind;
        for (int i = iNowIdx; i < iDataAy.Length; i++)
        {
            if (aKind == iDataAy[i].Kind)
            {
                // AnalysisSceondWar leaves i on the last row of the MWN run, so this loop's i++
                // moves to the next run. For rows (Kind,MWN,MID) (1,1,10), (1,1,11), (1,2,12),
                // (2,1,13), kind 1 gets mains [10,11] and [12], and kind 2 gets [13].
                int[] aSecondAy = AnalysisSceondWar(ref i, iDataAy);
                TFileMainWarDataC aMain = new TFileMainWarDataC(aSecondAy);
                aData.Add(aMain);
            }
            else
            {
                // Stepping back one row lets the caller's i++ return to the first row that
                // differs.
                iNowIdx = i - 1;
                return aData.ToArray();
            }
        }

        // At the end of the array the index is left on the last row, so the caller's loop ends
        // too.
        iNowIdx = iDataAy.Length - 1;
        return aData.ToArray();
    }
    //-----------------------------------------------------------------------
    private int[] AnalysisSceondWar(ref int iNowIdx, TFileYYWarDataC[] iDataAy)
    {
        List<int> aData = new List<int>();
        int aKind = iDataAy[iNowIdx].Kind;
        int aID = iDataAy[iNowIdx].MWN;
        for (int i = iNowIdx; i < iDataAy.Length; i++)
        {
            // A run continues only while Kind and MWN both match the starting row.
            if (aKind == iDataAy[i].Kind && aID == iDataAy[i].MWN)
            {
                aData.Add(iDataAy[i].MID);
            }
            else
            {
                iNowIdx = i - 1;
                return aData.ToArray();
            }
        }

        iNowIdx = iDataAy.Length - 1;
        return aData.ToArray();
    }
    //-----------------------------------------------------------------------
    public TFileYYWarDataC FindWar(int iID)
    {
        return mWar.FindData(iID);
    }
}

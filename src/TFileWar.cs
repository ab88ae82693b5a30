/*
 * Loads the normal-war table, groups its rows into a three-level index and tracks the player's
 * progress through it. Finish fills mWar by ID and builds mWarIDAy from runs of equal WKD, split
 * into runs of equal WID. It then resets the special state and locates the player's next war with
 * SetData. Clearance and SpecilClearance advance GManData.mPlayer's saved stage IDs after a win.
 * They read TFileMBonusTime and TFilePushWar, so both tables must be loaded first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TFileWar
{
    public static TFileWar Self;
    public static int sNowWarID;
    public static int sNowSpecilWarID;
    public static int sSpecilWarLevel;
    public static int sNowWarKind;

    public TSortMgr<TFileWarDataC> mWar;

    /// <summary>
    /// mMainWarIdx and mSecondWarIdx give the position of GManData.mPlayer.NFID within the first
    /// kind's groups, and SetData keeps them current.
    /// </summary>
    public int mMainWarIdx = 0;
    public int mSecondWarIdx = 0;
    public int mSpecilMainWarIdx = 0;
    public int mSpecilSecondWarIdx = 0;
    public TFileWarKind[] mWarIDAy;	

    public TFileWar()
    {
    }
    //-----------------------------------------------------------------------
    public static IEnumerator Init()
    {
        yield return true;

        if (Self != null) yield break;
        Self = new TFileWar();

        yield return MGameSys.Self.StartCoroutine(
            GAssetDLoad.LoadAsset(CBundle.NormalWar, Self.Finish)
            );
    }
    //-----------------------------------------------------------------------
    public static IEnumerator Free()
    {
        yield return true;

        Self.mWarIDAy = null;
        Self = null; 
    }
    //-----------------------------------------------------------------------
    private IEnumerator Finish(UnityEngine.Object[] iBundle)
    {
        yield return true;
        TFileWarDataC[] aDataAy = iBundle.XmlToData<TFileWarDataC[]>("SangoGemNormalWarC");
        GAssetDLoad.FreeBundle (CBundle.NormalWar);

        mWar = new TSortMgr<TFileWarDataC>();
        foreach (TFileWarDataC aData in aDataAy)
        {
            if (mWar.Add(aData.ID, aData) == -1)
            {
                Debug.Log("TFileWar ID " + aData.ID + " repeat");
            }
        }

        // Grouping depends on XML order: rows of one kind or one WID that are not next to each
        // other end up in separate groups.
        mWarIDAy = AnalysisWarKind(aDataAy);
        aDataAy = null;

        // SetData reads GManData.mPlayer.NFID, so the player data must exist before this bundle
        // finishes loading.
        TFileWar.ResetData();
        SetData();
    }
    //-----------------------------------------------------------------------
    public void Clearance()
    {
        // Raises the cleared level for the mission's group and never lowers it. Group counts from
        // 1, so Group 2 writes ClearStageAy[1], and groups beyond the array are skipped.
        TFileMissonBonusTimeC aMission = TFileMBonusTime.Self.mData.FindData(sNowWarID);
        if (aMission.Group != 0 && aMission.GroupLv != 0 && ( aMission.Group <= GManData.mPlayer.ClearStageAy.Length))
        {
            if (GManData.mPlayer.ClearStageAy[aMission.Group - 1] < aMission.GroupLv)
                GManData.mPlayer.ClearStageAy[aMission.Group - 1] = aMission.GroupLv;
        }

        // War IDs from 20000 to 39999 add one clear to the BPSAy slot given by UseIDX (1-based),
        // but only if that slot still holds this war, and then stop.
        if (sNowWarID >= 20000 && sNowWarID < 40000)
        {
            if (GManData.mPlayer.BPSAy[aMission.UseIDX - 1].WID != sNowWarID) return;

            GManData.mPlayer.BPSAy[aMission.UseIDX - 1].Count += 1;
            return;
        }

        TFileWarDataC aDataC = Self.mWar.FindData(sNowWarID);
        // For event wars, SFID moves to this war's NID when the played ID is at or beyond the
        // stored SFID.
        if (aDataC.WKD == (int)E_WarKindID.WK_Event)
        {
            if (sNowWarID >= GManData.mPlayer.SFID)
                GManData.mPlayer.SFID = (ushort)mWar.FindData(sNowWarID).NID;
            return;
        }

        // aEndWarID is the final ID of the first kind's last group. Progress advances only when
        // the played war equals NFID and is not that final war. NFID then becomes the row's NID
        // and SetData relocates the indices.
        int aEndWarID = mWarIDAy[0].War[mWarIDAy[0].War.Length - 1].SecondWarAy[
            mWarIDAy[0].War[mWarIDAy[0].War.Length - 1].SecondWarAy.Length - 1];
        if (sNowWarID != GManData.mPlayer.NFID || sNowWarID == aEndWarID)
            return;

        GManData.mPlayer.NFID = (ushort)mWar.FindData(GManData.mPlayer.NFID).NID;

        SetData();
    }
    //-----------------------------------------------------------------------
    public void SpecilClearance()
    {
        // Looks one row ahead. If the row after NPID is not of Normal kind, NPID stays. Otherwise
        // NPID moves to its NID, and a NID of 0 sends it to 40001.
        ushort aPushMapNID = (ushort)TFilePushWar.Self.mData.FindData(GManData.mPlayer.NPID).NID;
        TFilePushMapWarC aData = TFilePushWar.Self.mData.FindData(aPushMapNID);
        if (aData.Kind != (int)E_PushMapKind.Normal) return;

        GManData.mPlayer.NPID = (ushort)TFilePushWar.Self.mData.FindData(GManData.mPlayer.NPID).NID;

        if (GManData.mPlayer.NPID == 0)
            GManData.mPlayer.NPID = 40001;
    }
    //-----------------------------------------------------------------------
    private TFileWarKind[] AnalysisWarKind(TFileWarDataC[] iDataAy)
    {
        List<TFileWarKind> aData = new List<TFileWarKind>();
        // Each pass consumes one WKD run. AnalysisMainWar leaves i on the run's last row, so i++
        // lands on the next kind.
        for (int i = 0; i < iDataAy.Length; i++)
        {
            TFileMainWarDataC[] aAy = AnalysisMainWar(ref i, iDataAy);
            TFileWarKind aKind = new TFileWarKind(aAy);
            aData.Add(aKind);
        }
        return aData.ToArray();
    }
    //-----------------------------------------------------------------------
    private TFileMainWarDataC[] AnalysisMainWar(ref int iNowIdx, TFileWarDataC[] iDataAy)
    {
        List<TFileMainWarDataC> aData = new List<TFileMainWarDataC>();
        int aKind = iDataAy[iNowIdx].WKD;
        for (int i = iNowIdx; i < iDataAy.Length; i++)
        {
            if (aKind == iDataAy[i].WKD)
            {
                int[] aSecondAy = AnalysisSceondWar(ref i, iDataAy);
                TFileMainWarDataC aMain = new TFileMainWarDataC(aSecondAy);
                aData.Add(aMain);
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
    private int[] AnalysisSceondWar(ref int iNowIdx, TFileWarDataC[] iDataAy)
    {
        List<int> aData = new List<int>();
        int aKind = iDataAy[iNowIdx].WKD;
        int aID = iDataAy[iNowIdx].WID;
        for (int i = iNowIdx; i < iDataAy.Length; i++)
        {
            if (aKind == iDataAy[i].WKD && aID == iDataAy[i].WID)
            {
                aData.Add(iDataAy[i].ID);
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
    public TFileWarDataC FindWar(int iID)
    {
        return mWar.FindData(iID);
    }
    //-----------------------------------------------------------------------
    public static void ResetData(){
        if (Self == null) {
            return;
        }

        Self.mSpecilMainWarIdx = 0;
        Self.mSpecilSecondWarIdx = 0;
        TFileWar.sNowWarKind = (int)E_WarKind.Normal;
    }
    //-----------------------------------------------------------------------
    public void SetData()
    {
        for (int i = 0; i < mWarIDAy[0].War.Length; i++)
        {
            for (int j = 0; j < mWarIDAy[0].War[i].SecondWarAy.Length; j++)
            {
                if (mWarIDAy[0].War[i].SecondWarAy[j] == GManData.mPlayer.NFID)
                {
                    Self.mMainWarIdx = i;
                    Self.mSecondWarIdx = j;
                    return;
                }                
            }
        }
        Self.mMainWarIdx = 0;
        Self.mSecondWarIdx = 0;
        Debug.Log("沒有此關ID:" + GManData.mPlayer.NFID + "串檔資料");
    }    
}

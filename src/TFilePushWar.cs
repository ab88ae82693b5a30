/*
 * Loads the push-map war table keyed by ID. Init creates the instance once and starts the bundle
 * load, and Finish builds mData. TFileWar.SpecilClearance steps through this table by each row's
 * NID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//--                                                                     <<< TFilePushWar >>>
public class TFilePushWar {
    public static TFilePushWar Self;
    public TSortMgr<TFilePushMapWarC> mData;


    public TFilePushWar() {
        
    }


    public static IEnumerator Init() {
        yield return true;

        if (Self != null)
            yield break;

        Self = new TFilePushWar();

        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemPushMapWarC, Self.Finish));

    }


    public static IEnumerator Free() {
        yield return true;

        // Free yields before clearing, so Self stays set until the coroutine's second step.
        // Calling Free without an instance does nothing more.
        if (Self == null)
            yield break;

        Self = null;
    }

    IEnumerator Finish(UnityEngine.Object[] iBundle) {

        yield return true;

        TFilePushMapWarC[] aDataAy = iBundle.XmlToData<TFilePushMapWarC[]>("SangoGemPushMapWarC");
        GAssetDLoad.FreeBundle(CBundle.SangoGemPushMapWarC);

        mData = new TSortMgr<TFilePushMapWarC>();

        foreach (TFilePushMapWarC aData in aDataAy) {
            if (mData.Add(aData.ID, aData) == -1)
                Debug.Log("TMonsterHistoryData ID " + aData.ID + " repeat");
        }

        aDataAy = null;

    } //function: Finish()

} //class: TFilePushWar

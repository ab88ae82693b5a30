/*
 * Loads card entries keyed by Index and answers the point value and jewel count for an index,
 * giving 0 for an unknown index. The jewel column depends on the store version: AndroidDebug,
 * AndroidTW and any other version read JewelCountTW, and only AndroidHK reads JewelCountHK.
 */
using System.Collections;
using System.Collections.Generic;

public class TMyCardManager
{
    public static TMyCardManager Self;

    TSortMgr<TMyCardData> mData;

    private TMyCardManager()
    {
        // An empty map from the start lets the lookups return 0 before Finish has run.
        mData = new TSortMgr<TMyCardData>();
    }

    public static IEnumerator Init()
    {
        if (Self != null)
            yield break;

        Self = new TMyCardManager();
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemMyCard, Self.Finish));
    }

    public static IEnumerator Free()
    {
        yield return true;
        Self = null;
    }

    IEnumerator Finish(UnityEngine.Object[] iBundle)
    {
        yield return true;
        TMyCardData[] aDataAy = iBundle.XmlToData<TMyCardData[]>("SangoGemMyCard");
        GAssetDLoad.FreeBundle(CBundle.SangoGemMyCard);

        mData = new TSortMgr<TMyCardData>();
        foreach (TMyCardData aF in aDataAy)
        {
            // A repeated Index is only logged.
            if (mData.Add(aF.Index, aF) == -1)
            {
                UnityEngine.Debug.Log("TMyCardData Index " + aF.Index + " repeat");
            }
        }
    }

    public int GetCardPoint(int iIndex)
    {
        if (mData.IsHave(iIndex))
            return mData.FindData(iIndex).Point;

        return 0;
    }

    public int GetJewelCount(int iIndex)
    {
        int aCount = 0;
        if (mData.IsHave(iIndex))
        {
            // The store version, not the language, picks the jewel column.
            switch (CSystem.AndroidCash)
            {
                case eStoreVersion.AndroidDebug:
                case eStoreVersion.AndroidTW:
                    TMyCardData aDataTW = mData.FindData(iIndex);
                    aCount = aDataTW.JewelCountTW;
                    break;
                case eStoreVersion.AndroidHK:
                    TMyCardData aDataHK = mData.FindData(iIndex);
                    aCount = aDataHK.JewelCountHK;
                    break;
                default:
                    aCount = mData.FindData(iIndex).JewelCountTW;
                    break;
            }

            return aCount;
        }

        return 0;
    }

    public int GetDataLength()
    {
        return mData.Count;
    }
}

/*
 * Loads material source entries keyed by MaterialID and answers lookups. An unknown ID gets a
 * fresh default TMaterialSource, so callers never receive null.
 */
using System.Collections;
using System.Collections.Generic;

public class TMaterialSourceManager
{
    public static TMaterialSourceManager Self;

    TSortMgr<TMaterialSource> mData;

    private TMaterialSourceManager()
    {
        // An empty map from the start lets GetSourceData and GetDataLength give a default and 0
        // before Finish replaces the map.
        mData = new TSortMgr<TMaterialSource>();
    }

    public static IEnumerator Init()
    {
        if (Self != null)
            yield break;

        Self = new TMaterialSourceManager();
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemMaterialSource, Self.Finish));
    }

    public static IEnumerator Free()
    {
        yield return true;
        Self = null;
    }

    IEnumerator Finish(UnityEngine.Object[] iBundle)
    {
        yield return true;
        TMaterialSource[] aDataAy = iBundle.XmlToData<TMaterialSource[]>("SangoGemMaterialSource");
        GAssetDLoad.FreeBundle(CBundle.SangoGemMaterialSource);

        mData = new TSortMgr<TMaterialSource>();
        foreach (TMaterialSource aF in aDataAy)
        {
            // A repeated MaterialID makes Add return -1, and the repeat is only logged.
            if (mData.Add(aF.MaterialID, aF) == -1)
            {
                UnityEngine.Debug.Log("TMaterialSourceData MaterialID " + aF.MaterialID + " repeat");
            }
        }
    }

    public TMaterialSource GetSourceData(int iMaterialID)
    {
        if (mData.IsHave(iMaterialID))
            return mData.FindData(iMaterialID);

        // A new object is returned on every miss, so a caller changing it does not affect the
        // table.
        return new TMaterialSource();
    }

    public int GetDataLength()
    {
        return mData.Count;
    }
}

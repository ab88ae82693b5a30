/*
 * Loads guild store rows from a bundle chosen by language, whose name is the store bundle name
 * plus "_" plus the language code (for example the code EN gives the "_EN" bundle). Init has no
 * leading yield, so the Self check and creation happen as soon as the coroutine first runs.
 */
using System.Collections;
using System.Collections.Generic;

public class TGuildStoreDataManager
{
    public static TGuildStoreDataManager Self;
    public TFileOrgStoreData[] mData = null;

    public static IEnumerator Init()
    {
        if (Self != null)
            yield break;

        Self = new TGuildStoreDataManager();
        BundleInfoType aBundle = new BundleInfoType(CBundle.SangoGemOrgStore.Name + "_" + CSystem.cLanguage, 1);
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(aBundle, Self.Finish));
    }

    public static IEnumerator Free()
    {
        yield return true;        
        Self = null;
    }

    IEnumerator Finish(UnityEngine.Object[] iBundle)
    {
        yield return true;
        mData = iBundle.XmlToData<TFileOrgStoreData[]>(CBundle.SangoGemOrgStore.Name + "_" + CSystem.cLanguage);
        // The name is rebuilt exactly as in Init so that the bundle that was loaded is the one
        // freed.
        BundleInfoType aBundle = new BundleInfoType(CBundle.SangoGemOrgStore.Name + "_" + CSystem.cLanguage, 1);
        GAssetDLoad.FreeBundle(aBundle);
    }
}

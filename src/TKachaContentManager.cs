/*
 * Loads content entries from a bundle picked by language. EN, TAI and KR each have their own
 * bundle, and every other code, such as TW, HK or SC, uses the default bundle. Finish repeats the
 * same branch, so the asset name it parses and the bundle it frees match what Init loaded.
 */
using System.Collections;
using System.Collections.Generic;

public class TKachaContentManager
{
    public static TKachaContentManager Self;
    public TKachaContent[] mData = null;

    public static IEnumerator Init()
    {
        if (Self != null)
            yield break;

        Self = new TKachaContentManager();

        // The language is read here and again in Finish, and both must see the same code.
        // Otherwise Finish would look for an asset name that is not in the loaded bundle and free
        // a different bundle.
        if (CSystem.cLanguage == "EN")
            yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemKachaContent_EN, Self.Finish));
        else if (CSystem.cLanguage == "TAI")
            yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemKachaContent_TAI, Self.Finish));
		else if (CSystem.cLanguage == "KR")
            yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemKachaContent_KR, Self.Finish));
        else
            yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemKachaContent, Self.Finish));
    }

    public static IEnumerator Free()
    {
        yield return true;        
        Self = null;
    }

    IEnumerator Finish(UnityEngine.Object[] iBundle)
    {
        yield return true;

        if (CSystem.cLanguage == "EN")
        {
            mData = iBundle.XmlToData<TKachaContent[]>("SangoGemKachaContent_EN");
            GAssetDLoad.FreeBundle(CBundle.SangoGemKachaContent_EN);
        }
        else if (CSystem.cLanguage == "TAI")
        {
            mData = iBundle.XmlToData<TKachaContent[]>("SangoGemKachaContent_TAI");
            GAssetDLoad.FreeBundle(CBundle.SangoGemKachaContent_TAI);
        }
		else if (CSystem.cLanguage == "KR")
        {
            mData = iBundle.XmlToData<TKachaContent[]>("SangoGemKachaContent_KR");
            GAssetDLoad.FreeBundle(CBundle.SangoGemKachaContent_KR);
        }
        else
        {
            // This default branch covers every code not matched above.
            mData = iBundle.XmlToData<TKachaContent[]>("SangoGemKachaContent");
            GAssetDLoad.FreeBundle(CBundle.SangoGemKachaContent);
        }            
    }
}

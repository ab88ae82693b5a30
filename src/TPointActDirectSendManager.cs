using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Loads point activity direct-send rows from a bundle into the mData array, then frees the bundle.
/// Init has no leading yield, so Self is created as soon as the coroutine first runs.
/// </summary>
public class TPointActDirectSendManager
{
    public static TPointActDirectSendManager Self;
    public TPointActDirectSend[] mData;

    public static IEnumerator Init()
    {
        if (Self != null)
            yield break;

        Self = new TPointActDirectSendManager();
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemPointActDirectSend, Self.Finish));
    }

    public static IEnumerator Free()
    {
        yield return true;        
        Self = null;
    }

    IEnumerator Finish(UnityEngine.Object[] iBundle)
    {
        yield return true;
        // Stays null until this parse has run.
        mData = iBundle.XmlToData<TPointActDirectSend[]>("SangoGemPointActDirectSend");
        GAssetDLoad.FreeBundle(CBundle.SangoGemPointActDirectSend);
    }
}

/*
 * Loads and owns the single MWarPrizeEnd dialog. Init waits one frame and then creates Self once
 * before loading the WarPrizeEnd bundle. The callback WarPrizeEndFinishData builds the object,
 * plugs atlases back, parents it hidden under Anchor2D and calls Init. Free waits one frame and
 * then releases the atlases and bundle before destroying the dialog and clearing Self.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TWarPrizeEndManager
{
    public static TWarPrizeEndManager Self = null;
    public MWarPrizeEnd mUI = null;

    #region Logic Method
    public static IEnumerator Init()
    {
        yield return true;

        if (Self != null)
        {
            yield break;
        }

        Self = new TWarPrizeEndManager();
        // WarPrizeEndFinishData is passed as the load callback and receives the loaded bundle
        // objects.
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.WarPrizeEnd, Self.WarPrizeEndFinishData));
    }

    public static IEnumerator Free()
    {
        if (Self == null)
        {
            yield break;
        }

        yield return true;
        Self.mUI.RemoveParent();
        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.WarPrizeEnd);

        Self.mUI.Free();
        Self = null;
    }
    #endregion

    #region EventMethod
    IEnumerator WarPrizeEndFinishData(UnityEngine.Object[] iBundle)
    {
        yield return true;
        GameObject aMainObj = GTools.Build(iBundle, "WarPrizeEnd", "WarPrizeEnd");
        mUI = aMainObj.AddComponent<MWarPrizeEnd>();

        // The shift is undone by the -1000 translate after the atlases are plugged back.
        mUI.transform.Translate(1000f, 0f, 0f);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));

        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000f, 0f, 0f);
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);

        // Only mOrinPos is recorded here; HidePos is not set by this manager.
        mUI.mOrinPos = mUI.transform.localPosition;

        mUI.Init();
    }
    #endregion
}

/*
 * Loads and owns the single MCityUI instance. Init creates Self once and loads the MapWarDetail
 * bundle. The bundle callback FinishData builds the object, attaches MCityUI, plugs atlases back,
 * parents it under Anchor2D hidden and calls its Init. Free detaches the UI and releases its
 * atlases and bundle before destroying it and clearing Self.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TCityManager
{
    public static TCityManager Self = null;
    public MCityUI mUI = null;

    #region Logic Method
    public static IEnumerator Init()
    {
        if (Self != null)
        {
            // A repeat Init while loaded does nothing.
            yield break;
        }

        Self = new TCityManager();
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.MapWarDetail, Self.FinishData));
    }

    public static IEnumerator Free()
    {
        if (Self == null)
        {
            yield break;
        }

        Self.mUI.RemoveParent();
        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.MapWarDetail);

        Self.mUI.Free();
        Self = null;
    }
    #endregion

    #region EventMethod
    IEnumerator FinishData(UnityEngine.Object[] iBundle)
    {
        yield return true;
        GameObject aMainObj = GTools.Build(iBundle, "MapWarDetail", "MapWarDetail");
        mUI = aMainObj.AddComponent<MCityUI>();

        // The +1000 shift is cancelled by the -1000 below, so the net position is unchanged once
        // the atlases are plugged back.
        mUI.transform.Translate(1000f, 0f, 0f);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));

        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000f, 0f, 0f);
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);

        // The original and hidden positions both take the same local position under Anchor2D.
        mUI.mOrinPos = mUI.gameObject.transform.localPosition;
        mUI.HidePos = mUI.gameObject.transform.localPosition;

        mUI.Init();
    }
    #endregion
}

/*
 * Keeps the single jewel store UI. Init creates the singleton once and loads the store bundle; the
 * bundle's callback builds the UI object, parents it under the 2D anchor and initialises it when
 * Google IAB is off. Free tears it down in reverse order and clears Self so Init can run again.
 */
using System;
using System.Collections;
using DorneRen;
using UnityEngine;

public class TJewelStoreManager
{
    public MJewelStoreUI mUI;

    public static TJewelStoreManager Self;

    public static IEnumerator Init()
    {
        yield return true;

        // Self is assigned before loading starts, so a second Init during loading returns early.
        if (Self != null)
        {
            yield break;
        }
        Self = new TJewelStoreManager();

        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.JewelStore, Self.JewelStoreFinishData));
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
        GAssetDLoad.FreeBundle(CBundle.JewelStore);
        Self.mUI.Free();
        Self = null;
    }

    /// <summary>
    /// The new object is moved 1000 units along x while atlases are plugged back, then moved back
    /// and hidden before parenting, so its net position is unchanged.
    /// </summary>
    private IEnumerator JewelStoreFinishData(UnityEngine.Object[] iBundle)
    {
        yield return true;

        GameObject aMainObj = iBundle.Build("JewelStore", "JewelStore");
        this.mUI = aMainObj.AddComponent<MJewelStoreUI>();
        this.mUI.transform.Translate(1000f, 0f, 0f);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
        this.mUI.gameObject.SetActive(false);
        this.mUI.transform.Translate(-1000f, 0f, 0f);
        MGameSys.Self.Anchor2D.AddChild(this.mUI.gameObject);
        this.mUI.LocalScale(Vector3.one);
        // The home position is recorded after parenting and scaling; the hide position is 724.29
        // units to the right.
        this.mUI.mOrinPos = this.mUI.transform.localPosition;
        this.mUI.HidePos = new Vector3(724.29f, 0f, 0f);
        // With Google IAB on, the UI is left uninitialised here.
        if (!CSystem.cUseGoogleIAB)
        {
            this.mUI.Init();
        }
    }
}

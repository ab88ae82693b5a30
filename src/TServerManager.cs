/*
 * Loads the server-select UI bundle once through a static singleton and releases it again. Init
 * returns at once if an instance exists. Otherwise it creates Self before loading, because the
 * load callback is an instance method on Self. Free detaches the UI, frees its atlas and bundle,
 * destroys it and clears Self so that Init can run again.
 */
using System;
using System.Collections;
using UnityEngine;

public class TServerManager
{
    public static TServerManager Self;
    public MServerSelectUI mUI;

    public TServerManager()
    {
    }

    public static IEnumerator Init()
    {
        yield return true;

        if (Self != null)
        {
            yield break;
        }

        Self = new TServerManager();

        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.ServerSelect, Self.ServerSelectFinishData));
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
        GAssetDLoad.FreeBundle(CBundle.ServerSelect);
        Self.mUI.Free();
        Self = null;
    }

    IEnumerator ServerSelectFinishData(UnityEngine.Object[] iBundle)
    {
        yield return true;

        GameObject aMainObj = Extension.Build(iBundle, "ServerSelect", "ServerSelect");

        mUI = aMainObj.AddComponent<MServerSelectUI>();

        // The UI is shifted 1000 units aside while its atlases are plugged back and moved back
        // afterwards. It then stays hidden until shown.
        mUI.transform.Translate(1000, 0, 0);

        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));

        mUI.transform.Translate(-1000, 0, 0);

        mUI.gameObject.SetActive(false);

        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(UnityEngine.Vector3.one);

        mUI.transform.localScale = Vector3.one;

        mUI.Init();
    }
}

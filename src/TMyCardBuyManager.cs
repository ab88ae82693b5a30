/*
 * Loads the jewel store bundle once and builds its UI. The UI is parked, inactive, under the 2D
 * anchor. Init waits a frame before it checks Self, then starts the load. Free detaches the UI,
 * releases its atlas and bundle, and clears the instance.
 */
using System;
using System.Collections;
using UnityEngine;

public class TMyCardBuyManager
{
	public static TMyCardBuyManager Self;

	public MMyCardBuyUI mUI;

	public static IEnumerator Init()
	{
		yield return true;

		if (TMyCardBuyManager.Self != null)
		{
			yield break;
		}

		TMyCardBuyManager.Self = new TMyCardBuyManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.JewelStore, TMyCardBuyManager.Self.JewelStoreFinishData));
	}

	public static IEnumerator Free()
	{
		if (TMyCardBuyManager.Self == null)
		{
			yield break;
		}

		yield return true;
		TMyCardBuyManager.Self.mUI.RemoveParent();
		GAltasManger.FreeAltasBundle(TMyCardBuyManager.Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.JewelStore);

		TMyCardBuyManager.Self.mUI.Free();
		TMyCardBuyManager.Self = null;
	}

	private IEnumerator JewelStoreFinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aMainObj = iBundle.Build("JewelStore", "JewelStore");
		this.mUI = aMainObj.AddComponent<MMyCardBuyUI>();
		// The UI sits 1000 units to the side while its atlases are plugged back, and is shifted
		// back before it is parented.
		this.mUI.transform.Translate(1000f, 0f, 0f);
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
		this.mUI.gameObject.SetActive(false);
		this.mUI.transform.Translate(-1000f, 0f, 0f);
        MGameSys.Self.Anchor2D.AddChild(this.mUI.gameObject);
        this.mUI.LocalScale(Vector3.one);
		// The resting position is recorded after parenting, so it is local to the anchor; the hide
		// position is a fixed offset.
		this.mUI.mOrinPos = this.mUI.transform.localPosition;
		this.mUI.HidePos = new Vector3(724.29f, 0f, 0f);
        this.mUI.Init();
    }

}

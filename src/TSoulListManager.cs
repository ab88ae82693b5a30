/*
 * Loads the soldier list bundle once and builds a soul list UI from it under the 2D anchor. Init
 * starts the load only when no instance exists. Free detaches the UI, releases its atlas and
 * clears the instance. The bundle is freed only when TSoldierListManager has no instance either.
 */
using System;
using System.Collections;
using UnityEngine;

public class TSoulListManager
{
	public static TSoulListManager Self;

	public MSoulListUI mUI;

	public GameObject mObj;

	private TSoulListManager()
	{
	}

	public static IEnumerator Init()
	{
		if (TSoulListManager.Self == null)
		{
			TSoulListManager.Self = new TSoulListManager();
			yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SoldierList, TSoulListManager.Self.SoldierListFinishData));
		}

		yield break;
	}

	public static IEnumerator Free()
	{
		if (TSoulListManager.Self == null)
		{
			yield break;
		}

		TSoulListManager.Self.mUI.RemoveParent();
		GAltasManger.FreeAltasBundle(TSoulListManager.Self.mUI.gameObject);
		if (TSoldierListManager.Self == null) GAssetDLoad.FreeBundle(CBundle.SoldierList);
		TSoulListManager.Self.mUI.Free();
		TSoulListManager.Self = null;
		yield break;
	}

	private IEnumerator SoldierListFinishData(UnityEngine.Object[] iBundle)
	{
		this.mObj = iBundle.Build("SoldierList", "SoldierList");

		this.mUI = this.mObj.AddComponent<MSoulListUI>();
		this.mObj.transform.Translate(1000f, 0f, 0f);
		this.mObj.SetActive(true);

		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(this.mObj));
		MGameSys.Self.Anchor2D.AddChild(this.mUI.gameObject);
		this.mUI.LocalScale(Vector3.one);
		this.mUI.mOrinPos = new Vector3(25f, 0f, 100f);
		this.mUI.HidePos = new Vector3(1000f, 0f, 100f);
		// The UI's Init runs as a coroutine and is awaited. Only after it finishes is the object
		// hidden and moved to its hide position.
		yield return MGameSys.DoStartCoroutine(this.mUI.Init());
		this.mObj.SetActive(false);
		this.mObj.transform.localPosition = new Vector3(1000f, 0f, 100f);
	}

}

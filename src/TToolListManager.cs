/*
 * Builds the ToolList object from the same SoldierList bundle that TSoldierListManager uses, frees
 * that bundle right after, adds MToolListUI and hangs the object hidden under
 * MGameSys.Self.Anchor2D. Self is set before loading, so repeat Init calls return early; Free
 * destroys the object and clears Self.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The equipment list, built from prefab ToolList of the SoldierList package.
/// </summary>
public class TToolListManager
{
	public static TToolListManager Self;
	public MToolListUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TToolListManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SoldierList, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("ToolList", "ToolList");
		GAssetDLoad.FreeBundle(CBundle.SoldierList);
		mUI = aObj.AddComponent<MToolListUI>();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		MGameSys.Self.Anchor2D.AddChild(aObj);
		mUI.mOrinPos = aObj.transform.localPosition;
		mUI.Init();
		mUI.UnShow();
	}

	public static IEnumerator Free()
	{
		yield return true;
		if (Self == null) yield break;

		Object.Destroy(Self.mUI.gameObject);
		Self = null;
	}
}

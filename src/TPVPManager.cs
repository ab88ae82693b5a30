/*
 * Init sets Self at once, so repeat calls return early, and loads the PVP_5 bundle; FinishData
 * then builds the PVP object, frees the bundle, adds MPVPUI and hangs the object hidden under
 * MGameSys.Self.Anchor2D, and Free destroys it and clears Self for a fresh Init.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The PVP screen, built from the PVP_5 package.
/// </summary>
public class TPVPManager
{
	public static TPVPManager Self;
	public MPVPUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TPVPManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.PVP_5, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("PVP", "PVP");
		GAssetDLoad.FreeBundle(CBundle.PVP_5);
		mUI = aObj.AddComponent<MPVPUI>();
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

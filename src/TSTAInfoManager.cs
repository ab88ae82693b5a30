/*
 * Loads the STAInfo bundle once, with Self set before loading so repeat Init calls return early;
 * FinishData builds the STAInfo object, adds MSTAInfoUI and hangs it hidden under
 * MGameSys.Self.Anchor2D, and Free destroys it and clears Self.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The energy item screen, built from the STAInfo package.
/// </summary>
public class TSTAInfoManager
{
	public static TSTAInfoManager Self;
	public MSTAInfoUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TSTAInfoManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.STAInfo, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("STAInfo", "STAInfo");
		GAssetDLoad.FreeBundle(CBundle.STAInfo);
		mUI = aObj.AddComponent<MSTAInfoUI>();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		MGameSys.Self.Anchor2D.AddChild(aObj);
		// mOrinPos is read only after AddChild, so it is the local position the object has once
		// parented.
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

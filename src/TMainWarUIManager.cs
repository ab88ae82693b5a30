/*
 * Init sets Self first, so a repeated call returns at once, and loads the MainWar bundle.
 * FinishData waits a frame, builds the screen, frees the bundle, restores atlases, parents it
 * under Anchor2D, records its position as mOrinPos and leaves it hidden. Free destroys it and
 * clears Self.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The stage list of the battle kinds, built from the MainWar package.
/// </summary>
public class TMainWarUIManager
{
	public static TMainWarUIManager Self;
	public MMainWarUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TMainWarUIManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.MainWar, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("MainWar", "MainWar");
		GAssetDLoad.FreeBundle(CBundle.MainWar);
		mUI = aObj.AddComponent<MMainWarUI>();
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

/*
 * Init sets Self first, so a repeated call returns at once, and loads the MainGroup_1 bundle.
 * FinishData waits a frame, builds the screen, frees the bundle, restores atlases, parents it
 * under Anchor2D, records its position and leaves it hidden.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The guild main screen, built from the MainGroup_1 package.
/// </summary>
public class TGuildMainManager
{
	public static TGuildMainManager Self;
	public MGuildMainUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TGuildMainManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.MainGroup_1, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("MainGroup", "MainGroup");
		GAssetDLoad.FreeBundle(CBundle.MainGroup_1);
		mUI = aObj.AddComponent<MGuildMainUI>();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		MGameSys.Self.Anchor2D.AddChild(aObj);
		mUI.mOrinPos = aObj.transform.localPosition;
		mUI.Init();
		mUI.UnShow();
	}

	public static IEnumerator Free()
	{
		yield return true;
		// Free waits a frame first, then does nothing if the screen was never built.
		if (Self == null) yield break;

		Object.Destroy(Self.mUI.gameObject);
		Self = null;
		// The building menu opened from it goes with it.
		yield return MGameSys.Self.StartCoroutine(TGuildBuildMenuManager.Free());
	}
}

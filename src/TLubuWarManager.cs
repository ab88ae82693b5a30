/*
 * Builds the boss-war screen from its package, hidden under the 2D anchor, and then loads the
 * stage detail panel. Free works in reverse: it destroys the screen, clears Self, then frees that
 * panel.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The boss-war screen, built from the MapWarSelect package; it loads the stage detail panel (TCityManager) that
/// a district picked opens.
/// </summary>
public class TLubuWarManager
{
	public static TLubuWarManager Self;
	public MLubuWarUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		// Set before the loads, so a second Init made while they run returns at once.
		Self = new TLubuWarManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.MapWarSelect, Self.FinishData));
		yield return MGameSys.Self.StartCoroutine(TCityManager.Init());
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("MapWarSelect", "MapWarSelect");
		GAssetDLoad.FreeBundle(CBundle.MapWarSelect);
		mUI = aObj.AddComponent<MLubuWarUI>();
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
		// Self is already null here, so an Init started now builds a fresh manager.
		yield return MGameSys.Self.StartCoroutine(TCityManager.Free());
	}
}

/*
 * Init sets Self first, so a repeated call returns at once, and loads the BuildingDetail bundle.
 * FinishData waits a frame, builds the screen, frees the bundle, restores atlases, parents it
 * under Anchor2D, records its local position as mOrinPos and leaves it hidden.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The guild building screen (contribute to a building, upgrade it), built from the BuildingDetail package.
/// </summary>
public class TGuildBuildDevelopManager
{
	public static TGuildBuildDevelopManager Self;
	public MGuildBuildDevelopUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TGuildBuildDevelopManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.BuildingDetail, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("BuildingDetail", "BuildingDetail");
		GAssetDLoad.FreeBundle(CBundle.BuildingDetail);
		mUI = aObj.AddComponent<MGuildBuildDevelopUI>();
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

		// Teardown is left to mUI.Free instead of Object.Destroy.
		Self.mUI.Free();
		Self = null;
	}
}

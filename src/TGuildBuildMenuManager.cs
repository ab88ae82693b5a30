/*
 * Init sets Self first, so a repeated call returns at once. It then loads the guild upgrade and
 * build-times tables and the building screen before the BuildingMain bundle. FinishData builds the
 * menu, frees the bundle, restores atlases, parents it under Anchor2D, records its position and
 * leaves it hidden.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The guild building menu, built from the BuildingMain package, with what its buildings need: the guild level and
/// contribution tables and the building screen (TGuildBuildDevelopManager).
/// </summary>
public class TGuildBuildMenuManager
{
	public static TGuildBuildMenuManager Self;
	public MGuildBuildMenuUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TGuildBuildMenuManager();
		yield return MGameSys.Self.StartCoroutine(TGuildUpgradeManager.Init());
		yield return MGameSys.Self.StartCoroutine(TGuildBuildTimesManager.Init());
		yield return MGameSys.Self.StartCoroutine(TGuildBuildDevelopManager.Init());
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.BuildingMain, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("BuildingMain", "BuildingMain");
		GAssetDLoad.FreeBundle(CBundle.BuildingMain);
		mUI = aObj.AddComponent<MGuildBuildMenuUI>();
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
		// The menu goes first, then the building screen and both tables, each Free awaited before
		// the next.
		yield return MGameSys.Self.StartCoroutine(TGuildBuildDevelopManager.Free());
		yield return MGameSys.Self.StartCoroutine(TGuildUpgradeManager.Free());
		yield return MGameSys.Self.StartCoroutine(TGuildBuildTimesManager.Free());
	}
}

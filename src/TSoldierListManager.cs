/*
 * Init sets Self, waits for TSoldierPicManager.Init to finish and only then loads the SoldierList
 * bundle, so that manager is ready before FinishData builds the SoldierList object. FinishData
 * adds MSoldierListUI and hangs the object hidden under MGameSys.Self.Anchor2D. Free destroys it
 * and clears Self but does not free TSoldierPicManager.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The soldier list, built from the SoldierList package.
/// </summary>
public class TSoldierListManager
{
	public static TSoldierListManager Self;
	public MSoldierListUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TSoldierListManager();
		// The cards are drawn as the list is built.
		yield return MGameSys.Self.StartCoroutine(TSoldierPicManager.Init());
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SoldierList, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("SoldierList", "SoldierList");
		GAssetDLoad.FreeBundle(CBundle.SoldierList);
		mUI = aObj.AddComponent<MSoldierListUI>();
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

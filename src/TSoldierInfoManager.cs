/*
 * Loads the SoldierInfo bundle once, with Self set before loading so repeat Init calls return
 * early, and FinishData builds the SoldierInfo object, adds MSoldierInfoUI and hangs it hidden
 * under MGameSys.Self.Anchor2D. There is no Free here, so nothing in this class destroys the
 * screen or clears Self.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The soldier info screen, built from the SoldierInfo_2 package.
/// </summary>
public class TSoldierInfoManager
{
	public static TSoldierInfoManager Self;
	public MSoldierInfoUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TSoldierInfoManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SoldierInfo, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("SoldierInfo", "SoldierInfo");
		GAssetDLoad.FreeBundle(CBundle.SoldierInfo);
		mUI = aObj.AddComponent<MSoldierInfoUI>();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		MGameSys.Self.Anchor2D.AddChild(aObj);
		mUI.mOrinPos = aObj.transform.localPosition;
		mUI.Init();
		mUI.UnShow();
	}
}

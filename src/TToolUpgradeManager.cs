/*
 * Loads the tool upgrade bundle once and builds its UI with the atlases plugged back. The UI is
 * parented under the 2D anchor with fixed rest and hide positions. Free detaches the UI, releases
 * its atlas and bundle, and clears the instance.
 */
using System;
using System.Collections;
using UnityEngine;

public class TToolUpgradeManager
{
	public static TToolUpgradeManager Self;

	public MToolUpgradeUI mUI;

	public static IEnumerator Init()
	{
		if (TToolUpgradeManager.Self != null)
		{
			yield break;
		}

		TToolUpgradeManager.Self = new TToolUpgradeManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.PowerMixPro, TToolUpgradeManager.Self.ToolUpgradeManagerFinishData));
	}

	public static IEnumerator Free()
	{
		if (TToolUpgradeManager.Self == null)
		{
			yield break;
		}

		Extension.RemoveParent(TToolUpgradeManager.Self.mUI);
		GAltasManger.FreeAltasBundle(TToolUpgradeManager.Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.PowerMixPro);

		TToolUpgradeManager.Self.mUI.Free();
		TToolUpgradeManager.Self = null;
	}

	private IEnumerator ToolUpgradeManagerFinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = Extension.Build(iBundle, "PowerMixPro", "PowerMixPro");
		this.mUI = aObj.AddComponent<MToolUpgradeUI>();
		aObj.transform.Translate(1000f, 0f, 0f);
		// The object is active while its atlases are plugged back, and is deactivated only after
		// the UI's Init.
		aObj.SetActive(true);

		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		Extension.AddChild(MGameSys.Self.Anchor2D, this.mUI.gameObject);
		Extension.LocalScale(this.mUI, Vector3.one);
		this.mUI.mOrinPos = new Vector3(0f, 0f, 100f);
		this.mUI.HidePos = new Vector3(1000f, 0f, 100f);
		// Init is called directly here, so the object is hidden as soon as it returns.
		this.mUI.Init();
		aObj.SetActive(false);
	}

}

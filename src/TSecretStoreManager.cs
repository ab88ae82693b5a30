/*
 * Loads the Store bundle and builds its SecretStore prefab into a hidden screen under the 2D
 * anchor, with MSecretStoreUI attached. Init does the loading and FinishData the building, so mUI
 * stays null until FinishData has run. Free destroys the screen and clears Self.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The secret store (energy refills and soldier/equipment slots bought with diamonds), built from the Store
/// package's SecretStore prefab.
/// </summary>
public class TSecretStoreManager
{
	public static TSecretStoreManager Self;
	public MSecretStoreUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		// Self is set before the bundle loads, so a second Init made during the load returns at
		// once instead of building a second screen.
		Self = new TSecretStoreManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Store, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("SecretStore", "SecretStore");
		GAssetDLoad.FreeBundle(CBundle.Store);
		mUI = aObj.AddComponent<MSecretStoreUI>();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		MGameSys.Self.Anchor2D.AddChild(aObj);
		// The position is read after the object is placed under Anchor2D.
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

using System.Collections;
using UnityEngine;

/// <summary>
/// The store hub, built from the Store package's Store prefab; the jewel store and the secret store open from
/// it and return to it.
/// </summary>
public class TStoreManager
{
	public static TStoreManager Self;
	public MStoreUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TStoreManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Store, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("Store", "Store");
		GAssetDLoad.FreeBundle(CBundle.Store);
		mUI = aObj.AddComponent<MStoreUI>();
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

using System.Collections;
using UnityEngine;

/// <summary>
/// The store hub, built from the Store package's Store prefab; the jewel store, the secret store, the MyCard and
/// Alipay price lists and the card-point screen open from it and return to it. It starts the payment consoles the
/// price lists pay through: the MyCard SDK's (MMyCardPayMgr) and the SuperTS plug-in's for Alipay (MSTSPluginConsole).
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
		// The objects are named as the SDKs' answers address them.
		if (MMyCardPayMgr.Self == null)
			new GameObject("MyCardPayMgr").AddComponent<MMyCardPayMgr>();
		if (MSTSPluginConsole.Self == null)
			new GameObject("SuperTSPlugin").AddComponent<MSTSPluginConsole>();
	}

	public static IEnumerator Free()
	{
		yield return true;
		if (Self == null) yield break;

		Object.Destroy(Self.mUI.gameObject);
		Self = null;
	}
}

/*
 * Owns the single equipment panel. Init loads the SoldierToolInfo bundle, and
 * SoldierToolFinishData builds and initializes the MSoldierTool. Free tears it down and clears
 * Self so that Init can build it again.
 */
using UnityEngine;
using System.Collections;

using net.p3.p31.rest;

public class TSoldierToolManager
{
	public static TSoldierToolManager Self;
	public MSoldierTool mUI;

	public static IEnumerator Init()
	{
		// A repeated Init while Self is set returns without loading.
		if (Self != null)
		{
			yield break;
		}

		Self = new TSoldierToolManager();

		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SoldierToolInfo, Self.SoldierToolFinishData));
	}

	public static IEnumerator Free()
	{
		if (Self == null)
		{
			yield break;
		}
		
		Self.mUI.RemoveParent();
		GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.SoldierToolInfo);

		Self.mUI.Free();
		Self = null;
	}

	private IEnumerator SoldierToolFinishData(Object[] iBundle)
	{
		yield return true;

		GameObject aMainObj = Extension.Build(iBundle, "SoldierToolInfo", "SoldierToolInfo");
		mUI = aMainObj.AddComponent<MSoldierTool>();

		// The panel is shifted 1000 units on x while the atlas is plugged back, then hidden and
		// shifted back, so its position is unchanged.
		mUI.transform.Translate(1000, 0, 0);
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
		mUI.gameObject.SetActive(false);
		mUI.transform.Translate(-1000, 0, 0); 

		MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
		mUI.LocalScale(Vector3.one);
		mUI.mOrinPos = mUI.transform.localPosition;
		
		mUI.HidePos = new Vector3(724.29f, 0f, 0f);
		
		mUI.Init();
	}
}

/*
 * Init sets Self first, so a repeated call returns at once, and loads the IDSet bundle. FinishData
 * waits a frame, builds the screen, frees the bundle, restores atlases, parents it under Anchor2D,
 * records its position and leaves it hidden. Free destroys it and clears Self.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The new-account screen of the login, built from the IDSet package.
/// </summary>
public class TIDSetManager
{
	public static TIDSetManager Self;
	public MIDSetUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TIDSetManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.IDSet, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("IDSet", "IDSet");
		GAssetDLoad.FreeBundle(CBundle.IDSet);
		mUI = aObj.AddComponent<MIDSetUI>();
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

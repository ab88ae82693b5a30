/*
 * Init sets Self first, so a repeated call returns at once, and loads the IDSelect bundle.
 * FinishData waits a frame, builds the screen, frees the bundle, restores atlases, parents it
 * under Anchor2D, records its position and leaves it hidden until asked. Free destroys it and
 * clears Self.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The saved-account screen of the login, built from the IDSelect package.
/// </summary>
public class TIDSelectManager
{
	public static TIDSelectManager Self;
	public MIDSelectUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TIDSelectManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.IDSelect, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("IDSelect", "IDSelect");
		GAssetDLoad.FreeBundle(CBundle.IDSelect);
		mUI = aObj.AddComponent<MIDSelectUI>();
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

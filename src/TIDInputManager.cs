/*
 * Init sets Self first, so a repeated call returns at once, and loads the IDInput bundle.
 * FinishData waits a frame, builds the screen, frees the bundle, restores atlases, parents it
 * under Anchor2D, records its position and leaves it hidden until asked. Free destroys it and
 * clears Self.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The existing-account screen of the login (sign-in and reset), built from the IDInput package.
/// </summary>
public class TIDInputManager
{
	public static TIDInputManager Self;
	public MIDInputUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TIDInputManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.IDInput, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("IDInput", "IDInput");
		GAssetDLoad.FreeBundle(CBundle.IDInput);
		mUI = aObj.AddComponent<MIDInputUI>();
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

using System.Collections;
using UnityEngine;

/// <summary>
/// The second war (stage) screen, built from the SecondWar package.
/// </summary>
public class TSecondWarManager
{
	public static TSecondWarManager Self;
	public MSecondWarUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TSecondWarManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SecondWar, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("SecondWar", "SecondWar");
		GAssetDLoad.FreeBundle(CBundle.SecondWar);
		mUI = aObj.AddComponent<MSecondWarUI>();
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

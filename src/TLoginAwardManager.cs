using System.Collections;
using UnityEngine;

/// <summary>
/// The daily login award screen, built from the DayAward package; the welcome page opens it when the login
/// reply gave an award (GManData.mLogitAward).
/// </summary>
public class TLoginAwardManager
{
	public static TLoginAwardManager Self;
	public MLoginAwardUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TLoginAwardManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.DayAward, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("DayAward", "DayAward");
		GAssetDLoad.FreeBundle(CBundle.DayAward);
		mUI = aObj.AddComponent<MLoginAwardUI>();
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

using System.Collections;
using UnityEngine;

/// <summary>
/// The war prize boxes screen, built from the WarPrizeDetail package; it loads the prize popup
/// (TWarPrizeEndManager) that a box's claim opens.
/// </summary>
public class TWarPrizeDetailManager
{
	public static TWarPrizeDetailManager Self;
	public MWarPrizeDetailUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TWarPrizeDetailManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.WarPrizeDetail, Self.FinishData));
		yield return MGameSys.Self.StartCoroutine(TWarPrizeEndManager.Init());
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("WarPrizeDetail", "WarPrizeDetail");
		GAssetDLoad.FreeBundle(CBundle.WarPrizeDetail);
		mUI = aObj.AddComponent<MWarPrizeDetailUI>();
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

using System.Collections;
using UnityEngine;

/// <summary>
/// The last clears of a stage, opened from the friend help's last-clear panel; built from the ClearReward
/// package.
/// </summary>
public class TPassStageManager
{
	public static TPassStageManager Self;
	public MPassStageUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TPassStageManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.ClearReward, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("ClearReward", "PassStage");
		GAssetDLoad.FreeBundle(CBundle.ClearReward);
		mUI = aObj.AddComponent<MPassStageUI>();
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

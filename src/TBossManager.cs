/*
 * Init sets Self before loading, so a repeated call returns at once. FinishData waits a frame,
 * builds the BossAttack prefab, frees the bundle, restores its atlases, parents it under Anchor2D
 * and records its local position as mOrinPos. It then runs mUI.Init and leaves the screen hidden.
 * Free destroys it and clears Self so Init can build it again.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The world boss screen, built from the BossAttack_2 package.
/// </summary>
public class TBossManager
{
	public static TBossManager Self;
	public MBossUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TBossManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.BossAttack_2, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("BossAttack", "BossAttack");
		GAssetDLoad.FreeBundle(CBundle.BossAttack_2);
		mUI = aObj.AddComponent<MBossUI>();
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

using System.Collections;
using UnityEngine;

/// <summary>
/// The guild boss screen, built from the GroupWar_Boss package, and the fireworks (FireWork package) lit in
/// the 3D scene when the boss falls.
/// </summary>
public class TGuildBossManager
{
	public static TGuildBossManager Self;
	public MGuildBossUI mUI;
	public GameObject mFireWork;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TGuildBossManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.FireWork, Self.FinishFireWork));
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.GroupWar_Boss, Self.FinishData));
	}

	private IEnumerator FinishFireWork(UnityEngine.Object[] iBundle)
	{
		yield return true;
		mFireWork = iBundle.Build("FireWork", "FireWork");
		GAssetDLoad.FreeBundle(CBundle.FireWork);
		MGameSys.Self.gameObject.AddChild(mFireWork);
		mFireWork.SetActive(false);
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("GroupWar_Boss", "GroupWar_Boss");
		GAssetDLoad.FreeBundle(CBundle.GroupWar_Boss);
		mUI = aObj.AddComponent<MGuildBossUI>();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		MGameSys.Self.Anchor2D.AddChild(aObj);
		mUI.mOrinPos = aObj.transform.localPosition;
		// Shown by MNpcManager once the boss stands (ShowUI).
		mUI.Init();
	}

	public static IEnumerator Free()
	{
		yield return true;
		if (Self == null) yield break;

		Self.mUI.Free();
		Object.Destroy(Self.mFireWork);
		Self = null;
	}
}

/*
 * Init sets Self first, so a repeated call returns at once, and loads the PVP rank award table and
 * then the DSPVP_2 bundle. FinishData waits a frame, builds the screen, frees the bundle, restores
 * atlases, parents it under Anchor2D, records its position and leaves it hidden.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The cross-server PVP screen, built from the DSPVP_2 package, with the rank award table it shows.
/// </summary>
public class TCrossServerPVPManager
{
	public static TCrossServerPVPManager Self;
	public MCrossServerPVPUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TCrossServerPVPManager();
		yield return MGameSys.Self.StartCoroutine(TPVPRankAwardManager.Init());
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.DSPVP_2, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("DSPVP", "DSPVP");
		GAssetDLoad.FreeBundle(CBundle.DSPVP_2);
		mUI = aObj.AddComponent<MCrossServerPVPUI>();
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

		// Teardown is left to mUI.Free instead of Object.Destroy.
		Self.mUI.Free();
		Self = null;
	}
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The PVP team screen (three attack teams and the defence team), built from the PVPTeamBuild_2 package.
/// </summary>
public class TPVPTeamBuildManager
{
	public static TPVPTeamBuildManager Self;
	public MPVPTeamBuild mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TPVPTeamBuildManager();
		yield return MGameSys.Self.StartCoroutine(TSoldierPicManager.Init());
		// The soldier list the team's slots open.
		yield return MGameSys.Self.StartCoroutine(TSoldierListManager.Init());
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.PVPTeamBuild_2, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("PVPTeamBuild", "PVPTeamBuild");
		GAssetDLoad.FreeBundle(CBundle.PVPTeamBuild_2);
		mUI = aObj.AddComponent<MPVPTeamBuild>();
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

		Self.mUI.Free();
		Self = null;
	}
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The ally select screen of the siege stages, built from the FriendSelect package.
/// </summary>
public class TFriendSelectManager
{
	public static TFriendSelectManager Self;
	public MFriendSelect mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TFriendSelectManager();
		// The team screen that a chosen ally leads to.
		yield return MGameSys.Self.StartCoroutine(TPVPTeamBuildManager.Init());
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.FriendSelect, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("FriendSelect", "FriendSelect");
		GAssetDLoad.FreeBundle(CBundle.FriendSelect);
		mUI = aObj.AddComponent<MFriendSelect>();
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

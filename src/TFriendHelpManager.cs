using System.Collections;
using UnityEngine;

/// <summary>
/// The friend help (the helper picked before a battle), built from the SoldierHelp package, with what it needs:
/// the soldier pictures of its rows, the stage side it goes back to, and the screens it leads to (the soldier info
/// of a helper, the war confirm).
/// </summary>
public class TFriendHelpManager
{
	public static TFriendHelpManager Self;
	public MFriendHelpUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TFriendHelpManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SoldierHelp, Self.FinishData));
		yield return MGameSys.Self.StartCoroutine(TArtMonsterPic.Init());
		yield return MGameSys.Self.StartCoroutine(TSoldierPicManager.Init());
		yield return MGameSys.Self.StartCoroutine(TSecondWarManager.Init());
		yield return MGameSys.Self.StartCoroutine(TSoldierInfoManager.Init());
		yield return MGameSys.Self.StartCoroutine(TWarConfirmManager.Init());
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("SoldierHelp", "SoldierHelp");
		GAssetDLoad.FreeBundle(CBundle.SoldierHelp);
		mUI = aObj.AddComponent<MFriendHelpUI>();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		MGameSys.Self.Anchor2D.AddChild(aObj);
		mUI.mOrinPos = aObj.transform.localPosition;
		mUI.Init();
	}

	public static IEnumerator Free()
	{
		yield return true;
		if (Self == null) yield break;

		Self.mUI.Free();
		Self = null;
	}
}

/*
 * Loads the two gacha tables first, then the package, whose callback builds the screen hidden
 * under the 2D anchor. Self is set before any loading. Free destroys the screen and clears Self
 * before freeing the tables.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The gacha lobby, built from the KachaLobby package once its tables (the capsules' contents and the card packages
/// of this build) are loaded.
/// </summary>
public class TKachaLobbyManager
{
	public static TKachaLobbyManager Self;
	public MKachaLobbyUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		// Set before the loads, so a second Init made while these run returns at once.
		Self = new TKachaLobbyManager();
		yield return MGameSys.Self.StartCoroutine(TKachaContentManager.Init());
		yield return MGameSys.Self.StartCoroutine(TCardPackage.Init());
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.KachaLobby, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("KachaLobby", "KachaLobby");
		GAssetDLoad.FreeBundle(CBundle.KachaLobby);
		mUI = aObj.AddComponent<MKachaLobbyUI>();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		MGameSys.Self.Anchor2D.AddChild(aObj);
		// The position the screen has once it sits under the anchor.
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
		// Self is already null here, so an Init started while the tables are freed builds a new
		// manager.
		yield return MGameSys.Self.StartCoroutine(TKachaContentManager.Free());
		yield return MGameSys.Self.StartCoroutine(TCardPackage.Free());
	}
}

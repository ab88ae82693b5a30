using System.Collections;
using UnityEngine;

/// <summary>
/// The lobby main menu, built from the MainMenu_1 package, and the lobby's 3D map under the game's root.
/// </summary>
public class TMainUIManger
{
	public static TMainUIManger Self;
	// What the lobby shows over the map: the plain lobby (eLobbyState.NORMAL), the welcome page, cross-server PVP.
	public static eLobby sLobbyState = eLobby.None;
	public MMainUI mUI;

	private MLobbyMap mMap;

	public static IEnumerator Init()
	{
		yield return true;
		if (Self != null) yield break;

		Self = new TMainUIManger();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.MainMenu_1, Self.FinishData));
	}

	public static IEnumerator Free()
	{
		if (Self == null) yield break;
		yield return true;

		Self.mUI.RemoveParent();
		GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.MainMenu_1);
		Object.Destroy(Self.mUI.gameObject);
		Object.Destroy(Self.mMap.gameObject);
		TSoldierMenuManager.Self = null;
		Self = null;
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("MainMenu", "MainMenu");
		mUI = aObj.AddComponent<MMainUI>();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		MGameSys.Self.Anchor2D.AddChild(aObj);
		mUI.LocalScale(Vector3.one);
		mUI.mOrinPos = mUI.transform.localPosition;
		mUI.Init();
		// The soldier menu is part of the main menu: the screens it opens go back to the menu's object.
		TSoldierMenuManager.Self = new TSoldierMenuManager();
		TSoldierMenuManager.Self.mObj = aObj;

		mMap = new GameObject("LobbyMap").AddComponent<MLobbyMap>();
		MGameSys.Self.gameObject.AddChild(mMap.gameObject);
		yield return MGameSys.Self.StartCoroutine(mMap.ChangeMap(eMap.Normal));
	}

	/// <summary>
	/// Sets the top bar over the screen shown: its title iTitle and the back button, which sends iFunc to
	/// iTarget. MMainUI.RetrunBack takes the bar away.
	/// </summary>
	public void BackBtn(string iFunc, GameObject iTarget, string iTitle)
	{
		TextMesh aTitle = mUI.GetComponent<TextMesh>("Title");
		aTitle.text = iTitle;
		aTitle.gameObject.SetActive(true);
		UIButtonMessage aBackBtn = mUI.GetComponent<UIButtonMessage>("BackBtn");
		aBackBtn.target = iTarget;
		aBackBtn.functionName = iFunc;
		aBackBtn.gameObject.SetActive(true);
	}

	/// <summary>
	/// The same top bar with a second button on the right: its word iRightText, and it sends iRightFunc to
	/// iRightTarget.
	/// </summary>
	public void BackBtn(string iFunc, GameObject iTarget, string iTitle, string iRightFunc, GameObject iRightTarget, string iRightText)
	{
		BackBtn(iFunc, iTarget, iTitle);
		mUI.GetComponent<TextMesh>("RightBtn/Word").text = iRightText;
		UIButtonMessage aRightBtn = mUI.GetComponent<UIButtonMessage>("RightBtn");
		aRightBtn.target = iRightTarget;
		aRightBtn.functionName = iRightFunc;
		aRightBtn.gameObject.SetActive(true);
	}

	/// <summary>
	/// The same top bar with the right button in look iRightLook: its picture is the sprite "RightBtn" + iRightLook
	/// (0 the plain button).
	/// </summary>
	public void BackBtn(string iFunc, GameObject iTarget, string iTitle, string iRightFunc, GameObject iRightTarget, string iRightText, int iRightLook)
	{
		BackBtn(iFunc, iTarget, iTitle, iRightFunc, iRightTarget, iRightText);
		mUI.GetComponent<UISprite>("RightBtn/Background").spriteName = "RightBtn" + iRightLook;
	}
}

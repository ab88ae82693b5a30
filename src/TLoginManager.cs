/*
 * Init sets Self first, so a repeated call returns at once, and loads the LoginMenu bundle.
 * FinishData shows the title at once, then adds the login map and loads the account and server
 * screens one after another. Free releases those screens first, then the map and the title.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The login title screen, built from the LoginMenu package, and the account and server screens over it.
/// </summary>
public class TLoginManager
{
	public static TLoginManager Self;
	public MLoginUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TLoginManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.LoginMenu, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("LoginMenu", "LoginMenu");
		GAssetDLoad.FreeBundle(CBundle.LoginMenu);
		mUI = aObj.AddComponent<MLoginUI>();
		// Unlike the other screens, the title is parented and initialised before its atlases are
		// restored, records no position and is never hidden here.
		MGameSys.Self.Anchor2D.AddChild(aObj);
		mUI.Init();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		// The map sits under the root object, so it survives scene loads until Free destroys it
		// through TLoginMap.Self.
		MGameSys.Self.gameObject.AddChild(new GameObject("LoginMap").AddComponent<TLoginMap>().gameObject);
		yield return MGameSys.Self.StartCoroutine(TIDSelectManager.Init());
		yield return MGameSys.Self.StartCoroutine(TIDBindMgr.Init());
		yield return MGameSys.Self.StartCoroutine(TIDSetManager.Init());
		yield return MGameSys.Self.StartCoroutine(TIDInputManager.Init());
		yield return MGameSys.Self.StartCoroutine(TServerManager.Init());
	}

	public static IEnumerator Free()
	{
		yield return true;
		if (Self == null) yield break;

		yield return MGameSys.Self.StartCoroutine(TIDSelectManager.Free());
		yield return MGameSys.Self.StartCoroutine(TIDBindMgr.Free());
		yield return MGameSys.Self.StartCoroutine(TIDSetManager.Free());
		yield return MGameSys.Self.StartCoroutine(TIDInputManager.Free());
		yield return MGameSys.Self.StartCoroutine(TServerManager.Free());
		Object.Destroy(TLoginMap.Self.gameObject);
		Object.Destroy(Self.mUI.gameObject);
		Self = null;
	}
}

/*
 * Holds the single TIDBindMgr, which loads the ID bind screen from its asset bundle, plus the ID
 * and agree pages when the language is KR, and later releases them. Init does nothing if Self
 * already exists and Free does nothing if Self is null, so the two coroutines pair up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class TIDBindMgr
{
	/// <summary>
	/// Self is set before the bundle load, so a second Init during loading returns early.
	/// FinishData runs as the load's callback.
	/// </summary>
	public static IEnumerator Init()
	{
		yield return true;
		if (TIDBindMgr.Self != null)
		{
			yield break;
		}
		TIDBindMgr.Self = new TIDBindMgr();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.IDBind, TIDBindMgr.Self.FinishData));
		if (CSystem.cLanguage == "KR")
		{
			yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.AgreePage, TIDBindMgr.Self.FinishDataAgreePage));
		}
		yield break;
	}

	/// <summary>
	/// Releases in order: detaches the screen and frees the atlas and bundle before destroying the
	/// screen, then frees the KR pages. Self is cleared last.
	/// </summary>
	public static IEnumerator Free()
	{
		if (TIDBindMgr.Self == null)
		{
			yield break;
		}
		yield return true;
		TIDBindMgr.Self.mUI.RemoveParent();
		GAltasManger.FreeAltasBundle(TIDBindMgr.Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.IDBind);
		TIDBindMgr.Self.mUI.Free();
		if (CSystem.cLanguage == "KR")
		{
			TIDBindMgr.Self.mIDPage.RemoveParent();
			UnityEngine.Object.Destroy(TIDBindMgr.Self.mIDPage.gameObject);
			TIDBindMgr.Self.mAgreePage.RemoveParent();
			UnityEngine.Object.Destroy(TIDBindMgr.Self.mAgreePage.gameObject);
			GAssetDLoad.FreeBundle(CBundle.AgreePage);
		}
		TIDBindMgr.Self = null;
		yield break;
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aMainObj = iBundle.Build("IDBind_2", "IDBind_2");
		this.mUI = aMainObj.AddComponent<MIDBindUI>();
		// The screen is moved 1000 units along x while PlugBackAlta runs and moved back
		// afterwards, then hidden and parented.
		this.mUI.transform.Translate(1000f, 0f, 0f);
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
		this.mUI.transform.Translate(-1000f, 0f, 0f);
		this.mUI.gameObject.SetActive(false);
		MGameSys.Self.Anchor2D.AddChild(this.mUI.gameObject);
		this.mUI.LocalScale(Vector3.one);
		// mOrinPos is the shown position and HidePos lies 800 units to the right. Init runs last,
		// so its local positions apply under Anchor2D at unit scale.
		this.mUI.mOrinPos = new Vector3(0f, 0f, -0.6621998f);
		this.mUI.HidePos = new Vector3(800f, 0f, -0.6621998f);
		this.mUI.Init();
		yield break;
	}

	private IEnumerator FinishDataAgreePage(UnityEngine.Object[] iBundle)
	{
		yield return true;
		// Both pages start inactive at the same position; SelfBindEvent and ToIDSelect toggle
		// them.
		this.mIDPage = iBundle.Build("IDPage", "IDPage").AddComponent<MIDPageUI>();
		this.mAgreePage = iBundle.Build("AgreePage", "AgreePage").AddComponent<MAgreePageUI>();
		this.mIDPage.gameObject.SetActive(false);
		this.mAgreePage.gameObject.SetActive(false);
		MGameSys.Self.Anchor2D.AddChild(this.mIDPage.gameObject);
		MGameSys.Self.Anchor2D.AddChild(this.mAgreePage.gameObject);
		this.mIDPage.LocalScale(Vector3.one);
		this.mIDPage.LocalPostion(new Vector3(-270.3179f, 243.0293f, -191.6074f));
		this.mAgreePage.LocalScale(Vector3.one);
		this.mAgreePage.LocalPostion(new Vector3(-270.3179f, 243.0293f, -191.6074f));
		yield break;
	}

	public static TIDBindMgr Self;

	public MIDBindUI mUI;

	public MIDPageUI mIDPage;

	public MAgreePageUI mAgreePage;
}

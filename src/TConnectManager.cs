using System.Collections;
using UnityEngine;

/// <summary>
/// The "connecting" overlay shown while a request waits for its answer. iKind tells which wait it covers
/// (0 a message, 1 a screen load, 3 a web or store request).
/// </summary>
public class TConnectManager
{
	public static TConnectManager Self;

	private GameObject mUI;
	public int mKind;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TConnectManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Connect, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		mUI = iBundle.Build("Connecting", "Connecting");
		GAssetDLoad.FreeBundle(CBundle.Connect);
		MGameSys.Self.Anchor2D.AddChild(mUI);
		mUI.SetActive(false);
	}

	public void Open(bool iShow = true, int iKind = 0)
	{
		mKind = iKind;
		mUI.SetActive(iShow);
	}

	public void Close()
	{
		mUI.SetActive(false);
	}
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The second war (the stage picked) as the friend help sees it. The stages are listed and picked on the main war
/// screen (TMainWarUIManager), so this one shows nothing of its own: it is the friend help's way back to that list,
/// and tells which stage's last clear the friend help shows.
/// </summary>
public class TSecondWarManager
{
	public static TSecondWarManager Self;
	public MSecondWarUI mUI;

	public static IEnumerator Init()
	{
		yield return true;
		if (Self != null) yield break;

		Self = new TSecondWarManager();
		Self.mUI = new GameObject("SecondWar").AddComponent<MSecondWarUI>();
		MGameSys.Self.Anchor2D.AddChild(Self.mUI.gameObject);
		Self.mUI.gameObject.SetActive(false);
	}

	public static IEnumerator Free()
	{
		yield return true;
		if (Self == null) yield break;

		Object.Destroy(Self.mUI.gameObject);
		Self = null;
	}
}

/*
 * Init sets Self first, so a repeated call returns at once, then loads the Dragon and MyCard card
 * tables before the MyCard bundle. FinishData builds the screen, frees the bundle, restores
 * atlases, parents it under Anchor2D, records its position and leaves it hidden. Free destroys the
 * screen, then releases both tables.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The prepaid card-point screen (Dragon and MyCard cards turned into diamonds), built from the MyCard package, with
/// the two kinds' card tables.
/// </summary>
public class TBuyPointManager
{
	public static TBuyPointManager Self;
	public MBuyPointUI mUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TBuyPointManager();
		// The tables finish loading before the screen bundle is requested.
		yield return MGameSys.Self.StartCoroutine(TDragonCardManager.Init());
		yield return MGameSys.Self.StartCoroutine(TMyCardManager.Init());
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.MyCard, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("MyCard", "MyCard");
		GAssetDLoad.FreeBundle(CBundle.MyCard);
		mUI = aObj.AddComponent<MBuyPointUI>();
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
		yield return MGameSys.Self.StartCoroutine(TDragonCardManager.Free());
		yield return MGameSys.Self.StartCoroutine(TMyCardManager.Free());
	}
}

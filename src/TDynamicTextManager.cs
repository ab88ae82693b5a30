/*
 * Loads the MSJH font from its bundle once and gives it to text meshes on request.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The dynamic font that text meshes draw with.
/// </summary>
public class TDynamicTextManager
{
	public static TDynamicTextManager Self;

	private Font mFont;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TDynamicTextManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.MSJH, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		mFont = iBundle.Load("MSJH", typeof(Font)) as Font;
	}

	public void AddFont(TextMesh iText)
	{
		iText.font = mFont;
		// A TextMesh draws with its renderer's material, so the font's material is set along with
		// the font; mFont is null until FinishData has run.
		iText.renderer.material = mFont.material;
	}
}

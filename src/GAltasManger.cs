using System.Collections;
using UnityEngine;

/// <summary>
/// Joins a screen built from a package to the shared resources it was packed without (the dynamic font of its
/// text meshes), and lets them go again when the screen is freed.
/// </summary>
public static class GAltasManger
{
	public static IEnumerator PlugBackAlta(GameObject iObj)
	{
		yield return true;
		if (TDynamicTextManager.Self == null) yield break;
		foreach (TextMesh aText in iObj.GetComponentsInChildren<TextMesh>(true))
			TDynamicTextManager.Self.AddFont(aText);
	}

	public static void FreeAltasBundle(GameObject iObj)
	{
		foreach (TextMesh aText in iObj.GetComponentsInChildren<TextMesh>(true))
			aText.font = null;
		foreach (UISprite aSprite in iObj.GetComponentsInChildren<UISprite>(true))
			aSprite.atlas = null;
	}
}

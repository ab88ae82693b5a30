using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads content packages. A package is an asset bundle shipped with the program; a loaded one is kept until
/// it is freed, so a second load of the same package reuses it.
/// </summary>
public static class GAssetDLoad
{
	public delegate IEnumerator TOnAssetBundle(UnityEngine.Object[] iBundle);

	public static string sSavePath = "Bundles";
	public static EAssetBaseType AssetBaseType;
	public static TUpdataSet sSetData;
	public static TDecompressSet sSetCode;
	public static float Progress;

	private static Dictionary<string, AssetBundle> sLoaded = new Dictionary<string, AssetBundle>();
	private static Dictionary<string, BundleInfoType> sInfo = new Dictionary<string, BundleInfoType>();

	/// <summary>
	/// Loads the package, then runs iOnFinish on its contents as a coroutine.
	/// </summary>
	public static IEnumerator LoadAsset(BundleInfoType iInfo, TOnAssetBundle iOnFinish)
	{
		AssetBundle aBundle;
		if (!sLoaded.TryGetValue(iInfo.Name, out aBundle))
		{
			Progress = 0f;
			aBundle = AssetBundle.CreateFromFile(iInfo.Name);
			yield return null;
			if (aBundle == null)
				yield break;
			sLoaded[iInfo.Name] = aBundle;
			sInfo[iInfo.Name] = iInfo;
		}
		Progress = 1f;
		yield return MGameSys.Self.StartCoroutine(iOnFinish(aBundle.LoadAll()));
	}

	public static void FreeBundle(BundleInfoType iInfo)
	{
		AssetBundle aBundle;
		if (!sLoaded.TryGetValue(iInfo.Name, out aBundle))
			return;
		aBundle.Unload(false);
		sLoaded.Remove(iInfo.Name);
		sInfo.Remove(iInfo.Name);
	}

	/// <summary>
	/// Frees every loaded package that is not Global.
	/// </summary>
	public static IEnumerator FreeBundle()
	{
		foreach (BundleInfoType aInfo in new List<BundleInfoType>(sInfo.Values))
		{
			if (aInfo.UseType != BundleInfoType.enumUseType.Global)
				FreeBundle(aInfo);
		}
		yield return Resources.UnloadUnusedAssets();
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads content packages. A package is an asset bundle shipped with the program, or its downloaded copy in the
/// cache (CSystem.cSavePath/sSavePath/<name>), which comes first; a loaded one is kept until it is freed, so a
/// second load of the same package reuses it.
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
			string aCached = CachePath + iInfo.Name;
			aBundle = AssetBundle.CreateFromFile(Directory.Exists(aCached) ? aCached : iInfo.Name);
			yield return null;
			if (aBundle == null)
				yield break;
			sLoaded[iInfo.Name] = aBundle;
			sInfo[iInfo.Name] = iInfo;
		}
		Progress = 1f;
		yield return MGameSys.Self.StartCoroutine(iOnFinish(aBundle.LoadAll()));
	}

	/// <summary>
	/// The folder of the downloaded bundles (the one GCheckVer empties on a new client version).
	/// </summary>
	public static string CachePath
	{
		get { return CSystem.cSavePath + "/" + sSavePath + "/"; }
	}

	/// <summary>
	/// Unpacks a downloaded archive of iRow's bundle into its cache folder, replacing what was there: a ".zip"
	/// (DN) with UnZipClass, any other with SevenZipTool. A broken archive leaves no folder and throws.
	/// </summary>
	public static void Unpack(TNGUI_BundleDataType iRow, byte[] iArchive)
	{
		string aFolder = CachePath + iRow.BN;
		if (Directory.Exists(aFolder))
			Directory.Delete(aFolder, true);
		try
		{
			Directory.CreateDirectory(aFolder);
			if (iRow.DN.EndsWith(".zip"))
			{
				string aFile = CachePath + iRow.DN;
				File.WriteAllBytes(aFile, iArchive);
				try { new UnZipClass().UnZipFile(aFile, aFolder + "/"); }
				finally { File.Delete(aFile); }
			}
			else
			{
				SevenZipTool.DeCompression(ref iArchive, aFolder);
			}
		}
		catch (Exception)
		{
			if (Directory.Exists(aFolder))
				Directory.Delete(aFolder, true);
			throw;
		}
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

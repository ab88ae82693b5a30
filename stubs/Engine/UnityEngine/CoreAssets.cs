// Stand-in for Unity's asset loading, Application and PlayerPrefs. An asset bundle is the folder
// Bundles/<name>/ beside the program, Resources.Load reads Resources/<path>.*: text files load as TextAsset, an
// empty .prefab as a blank GameObject, font files as Font, sound files as AudioClip, other files as blank Texture2D.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
	}

	public sealed class AssetBundle : Object
	{
		static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();
		Object[] mAssets;

		// A relative path names a folder under Bundles/.
		public static AssetBundle CreateFromFile(string iPath)
		{
			string aDir = Path.Combine(Application.sBase, "Bundles", iPath);
			if (!Directory.Exists(aDir)) { Debug.LogError("AssetBundle not found: " + iPath); return null; }
			var aFiles = Directory.GetFiles(aDir);
			Array.Sort(aFiles, StringComparer.Ordinal);
			return new AssetBundle { name = Path.GetFileName(iPath), mAssets = Array.ConvertAll(aFiles, LoadFile) };
		}

		public Object mainAsset { get { return mAssets.Length > 0 ? mAssets[0] : null; } }
		public Object[] LoadAll() { return (Object[])mAssets.Clone(); }
		public Object Load(string iName) { return Array.Find(mAssets, x => x.name == iName); }
		public Object Load(string iName, Type iType) { return Array.Find(mAssets, x => x.name == iName && iType.IsInstanceOfType(x)); }
		/// <summary>
		/// Unload does nothing in this stub, and loaded assets stay in sCache; in Unity it releases
		/// the bundle, and with true also destroys the assets loaded from it.
		/// </summary>
		public void Unload(bool iAll) { }

		internal static Object LoadFile(string iFile)
		{
			Object aAsset;
			if (sCache.TryGetValue(iFile, out aAsset)) return aAsset;
			string aName = Path.GetFileNameWithoutExtension(iFile);
			switch (Path.GetExtension(iFile).ToLowerInvariant())
			{
				case ".xml": case ".txt": case ".bytes": case ".json": case ".csv":
					aAsset = new TextAsset { bytes = File.ReadAllBytes(iFile) }; break;
				case ".prefab":
					aAsset = new GameObject(aName, true) { mBlank = true }; break;
				case ".ttf": case ".otf":
					aAsset = new Font(); break;
				case ".wav": case ".ogg": case ".mp3":
					aAsset = new AudioClip(); break;
				default:
					aAsset = new Texture2D(2, 2); break;
			}
			aAsset.name = aName;
			return sCache[iFile] = aAsset;
		}
	}

	public static class Resources
	{
		public static Object Load(string iPath) { return Load(iPath, typeof(Object)); }

		public static Object Load(string iPath, Type iType)
		{
			string aDir = Path.Combine(Application.sBase, "Resources", Path.GetDirectoryName(iPath) ?? "");
			if (!Directory.Exists(aDir)) return null;
			foreach (string aFile in Directory.GetFiles(aDir, Path.GetFileName(iPath) + ".*"))
			{
				Object aAsset = AssetBundle.LoadFile(aFile);
				if (iType.IsInstanceOfType(aAsset)) return aAsset;
			}
			return null;
		}

		/// <summary>
		/// Nothing is unloaded in this stub, unlike Unity, which frees assets that are no longer
		/// referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class Application
	{
		internal static readonly string sBase = AppContext.BaseDirectory;
		public static string dataPath { get { return sBase.TrimEnd('/', '\\'); } }
		// The folder comes from the environment variable UNITY_PERSISTENT_DATA_PATH, by default under the user's data folder.
		public static string persistentDataPath
		{
			get
			{
				string aPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(aPath)) aPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-player");
				Directory.CreateDirectory(aPath);
				return aPath;
			}
		}
		// The game is built for Android: the player stands in for the Android player.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get; private set; }

		// No scene is written: loading a level empties the scene of every object not kept by DontDestroyOnLoad.
		public static AsyncOperation LoadLevelAsync(string iName)
		{
			loadedLevelName = PlayerLoop.sLoadLevel = iName;
			return new AsyncOperation();
		}

		public static void Quit() { PlayerLoop.sQuit = true; }
	}

	// Kept in the file PlayerPrefs.txt in the persistent data folder, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> sPrefs;
		static string sFile;

		static Dictionary<string, string> Prefs()
		{
			string aFile = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
			if (sPrefs != null && aFile == sFile) return sPrefs;
			sFile = aFile;
			sPrefs = new Dictionary<string, string>();
			if (File.Exists(aFile))
				foreach (string aLine in File.ReadAllLines(aFile))
				{
					int aCut = aLine.IndexOf('\t');
					if (aCut > 0) sPrefs[Uri.UnescapeDataString(aLine.Substring(0, aCut))] = Uri.UnescapeDataString(aLine.Substring(aCut + 1));
				}
			return sPrefs;
		}

		static void Set(string iKey, string iValue)
		{
			Prefs()[iKey] = iValue;
			Save();
		}

		public static void Save()
		{
			var aText = new StringBuilder();
			foreach (var aPair in Prefs()) aText.Append(Uri.EscapeDataString(aPair.Key)).Append('\t').Append(Uri.EscapeDataString(aPair.Value)).Append('\n');
			File.WriteAllText(sFile, aText.ToString());
		}

		static string Get(string iKey) { string aValue; return Prefs().TryGetValue(iKey, out aValue) ? aValue : null; }
		public static bool HasKey(string iKey) { return Get(iKey) != null; }
		public static void DeleteKey(string iKey) { Prefs().Remove(iKey); Save(); }
		public static void DeleteAll() { Prefs().Clear(); Save(); }
		public static void SetInt(string iKey, int iValue) { Set(iKey, iValue.ToString()); }
		public static void SetFloat(string iKey, float iValue) { Set(iKey, iValue.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string iKey, string iValue) { Set(iKey, iValue ?? ""); }
		/// <summary>
		/// Every value is stored as a string here, so GetInt reads a number saved with SetString
		/// and GetString returns an int's digits; Unity keeps the types apart and returns the
		/// default on a mismatch.
		/// </summary>
		public static int GetInt(string iKey, int iDefault = 0) { int aValue; return int.TryParse(Get(iKey), out aValue) ? aValue : iDefault; }
		public static float GetFloat(string iKey, float iDefault = 0f) { float aValue; return float.TryParse(Get(iKey), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out aValue) ? aValue : iDefault; }
		public static string GetString(string iKey, string iDefault = "") { return Get(iKey) ?? iDefault; }
	}
}

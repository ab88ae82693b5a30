using System;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Client build settings, read from Settings.xml beside the program.
/// </summary>
public static class CSystem
{
	private static XmlDocument sSettings;

	public static readonly string cLanguage = Setting("Language");
	public static readonly string Ver = Setting("Ver");
	public static readonly string cSavePath = Application.persistentDataPath;
	public static bool sDebugFlag = Setting("DebugFlag") == "true";
	public static bool sStandaloneFlag = Setting("StandaloneFlag") == "true";
	public static readonly bool cUseGoogleIAB = Setting("UseGoogleIAB") == "true";
	public static string WebServiceURL = Setting("WebServiceURL");
	public static string[] productIdentifier = Setting("ProductIdentifier").Split(',');
	public static eStoreVersion AndroidCash = (eStoreVersion)Enum.Parse(typeof(eStoreVersion), Setting("AndroidCash"));
	public static int sItemBuyLimit = int.Parse(Setting("ItemBuyLimit"));
	public static int sEItemBuyLimit = int.Parse(Setting("EItemBuyLimit"));
	public static readonly string cDeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
	// Builds whose platform SDK signs the player in go from the web sign-in straight to the server list.
	public static readonly bool cUseSdkDirectLogin = Setting("UseSdkDirectLogin") == "true";
	// The account web service: sign-up (bind), sign-in and reset.
	public static string AcountSignUpURL = Setting("AcountSignUpURL");
	public static string AcountSigninURL = Setting("AcountSigninURL");
	public static string AcountResetURL = Setting("AcountResetURL");
	// The folder of the server's download list (UpdataVer.xml) and bundle archives.
	public static string sUpdateURL = Setting("UpdateURL");
	// The game servers' port; their addresses come from the server table (TFileSever).
	public static int sGamePort = int.Parse(Setting("GamePort"));
	// The login map's look (TLoginMapType): its lords and cut-scenes.
	public static readonly int cLoginMapType = int.Parse(Setting("LoginMapType"));
	// Longest name a new player may type.
	public const int sMaxNameLength = 16;
	// The player being created plays the tutorial (set on the lord story's OK).
	public static bool sNewPlayerFlag;

	/// <summary>
	/// Cards of a ten-draw and of an eleven-draw.
	/// </summary>
	public const int sEggX10 = 10;
	public const int sEggX11 = 11;

	/// <summary>
	/// PVP team rating: a team's fight power reaching the first n thresholds of sFightPVPRangeAy (ascending)
	/// is rated sPVPEvaluateAy[n]. Ratings from 10 up carry their own colour.
	/// </summary>
	public static int[] sFightPVPRangeAy = { 500, 1000, 1500, 2000, 3000, 4000, 5000, 6500, 8000, 10000, 12500, 15000 };
	public static string[] sPVPEvaluateAy = { "F", "E", "D", "C", "C+", "B", "B+", "A", "A+", "S", "[FF9900]S+[-]", "[FF6600]SS[-]", "[FF0000]SSS[-]" };
	// Element mark sprite of a soldier, by its element (TFileMonsterDataC.EME), as the soldier frames are coloured.
	public static string[] mMarkEMEAy = { "MarkSilver", "MarkGreen", "MarkFire", "MarkWater", "MarkDark", "MarkLight", "MarkHeart", "MarkSilver" };

	/// <summary>
	/// The text of the named setting, or null when Settings.xml does not hold it.
	/// </summary>
	public static string Setting(string iName)
	{
		if (sSettings == null)
		{
			sSettings = new XmlDocument();
			sSettings.Load(Path.Combine(AppContext.BaseDirectory, "Settings.xml"));
		}
		XmlNode aNode = sSettings.DocumentElement.SelectSingleNode(iName);
		return aNode == null ? null : aNode.InnerText;
	}
}

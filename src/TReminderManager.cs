using System.Collections;
using UnityEngine;

/// <summary>
/// The download reminder (DownloadTip package): asks whether to download the game data now or later, and keeps
/// the player's "don't ask again" in a file.
/// </summary>
public class TReminderManager
{
	/// <summary>
	/// The saved reminder setting.
	/// </summary>
	public struct TReminderSetting
	{
		public bool NoMoreRemind;
	}

	private const string cSettingFile = "ReminderSetting.xml";

	public static TReminderManager Self;
	public MDownloadReminderUI mUI;
	private TReminderSetting mSetting;

	/// <summary>
	/// The player asked not to be reminded again.
	/// </summary>
	public static bool IsNoMoreRemind()
	{
		return XmlSaveLoad<TReminderSetting>.LoadXml(cSettingFile).NoMoreRemind;
	}

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TReminderManager();
		Self.mSetting = XmlSaveLoad<TReminderSetting>.LoadXml(cSettingFile);
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.DownloadTip, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("DownloadTip", "DownloadTip");
		GAssetDLoad.FreeBundle(CBundle.DownloadTip);
		mUI = aObj.AddComponent<MDownloadReminderUI>();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		MGameSys.Self.Anchor2D.AddChild(aObj);
		mUI.Init();
	}

	public void SetNoMoreRemind(bool iValue)
	{
		mSetting.NoMoreRemind = iValue;
	}

	public void SaveSetting()
	{
		XmlSaveLoad<TReminderSetting>.SaveXML(cSettingFile, mSetting);
	}

	public static IEnumerator Free()
	{
		yield return true;
		if (Self == null) yield break;

		Self.mUI.Free();
		Self = null;
	}
}

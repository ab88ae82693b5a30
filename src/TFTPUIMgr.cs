using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The downloader and its size and file-count panel (LoadInfo package). At start it reads the server's list
/// (TUpdataVer at CSystem.sUpdateURL); when the cache lacks a bundle of the bundle path table or holds an older
/// version, the reminder asks now or later (unless the player asked not to be reminded), and "now" downloads the
/// archives, unpacks them into the cache and keeps the list there as the cache's version. A failure shows
/// UpdateFail's message and asks again.
/// </summary>
public class TFTPUIMgr
{
	private const string cVerFile = "UpdataVer.xml";

	public static TFTPUIMgr Self;
	public MLoadInfoUI mLoadInfoUI;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;

		Self = new TFTPUIMgr();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.LoadInfo, Self.FinishData));
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("LoadInfo", "LoadInfo");
		GAssetDLoad.FreeBundle(CBundle.LoadInfo);
		mLoadInfoUI = aObj.AddComponent<MLoadInfoUI>();
		MGameSys.Self.Anchor2D.AddChild(aObj);
		aObj.SetActive(false);
	}

	/// <summary>
	/// The start's check: downloads what the cache lacks if the player says so. An unreachable list leaves the
	/// start with what is there.
	/// </summary>
	public IEnumerator CheckUpdate()
	{
		yield return MGameSys.Self.StartCoroutine(TDataManger.Init());

		WWW aList = new WWW(CSystem.sUpdateURL + cVerFile);
		yield return aList;
		TUpdataVer aServerVer;
		try
		{
			if (aList.error != null)
				throw new Exception(aList.error);
			aServerVer = (TUpdataVer)new XmlSerializer(typeof(TUpdataVer)).Deserialize(new StringReader(aList.text));
		}
		catch (Exception aErr)
		{
			MLoadUI.Self.UpdateFail(aErr.Message);
			yield break;
		}

		List<TNGUI_BundleDataType> aNeed = Outdated(aServerVer);
		while (aNeed.Count > 0)
		{
			// A player who asked not to be reminded gets the data without the question, one try a start.
			bool aAsk = !TReminderManager.IsNoMoreRemind();
			if (aAsk)
			{
				yield return MGameSys.Self.StartCoroutine(TReminderManager.Init());
				MDownloadReminderUI aUI = TReminderManager.Self.mUI;
				while (!aUI.mDownload)
					yield return null;
				yield return MGameSys.Self.StartCoroutine(TReminderManager.Free());
				if (!aUI.mDownloadOrNot)
					yield break;
			}

			yield return MGameSys.Self.StartCoroutine(Download(aServerVer, aNeed));
			if (!aAsk)
				yield break;
			aNeed = Outdated(aServerVer);
		}
	}

	/// <summary>
	/// The bundles of the path table that the cache lacks; a newer basic version on the server empties the
	/// cache first, so all of them. A closed pack downloads nothing.
	/// </summary>
	private static List<TNGUI_BundleDataType> Outdated(TUpdataVer iServerVer)
	{
		List<TNGUI_BundleDataType> aNeed = new List<TNGUI_BundleDataType>();
		if (!iServerVer.BasicIsOpen)
			return aNeed;

		TUpdataVer aLocal = XmlSaveLoad<TUpdataVer>.LoadXml(GAssetDLoad.CachePath + cVerFile);
		if (aLocal.BasicVer < iServerVer.BasicVer && Directory.Exists(GAssetDLoad.CachePath))
		{
			Directory.Delete(GAssetDLoad.CachePath, true);
			Directory.CreateDirectory(GAssetDLoad.CachePath);
		}
		foreach (TNGUI_BundleDataType aRow in TDataManger.Self.mNGUIDataAy.Values)
		{
			if (!Directory.Exists(GAssetDLoad.CachePath + aRow.BN))
				aNeed.Add(aRow);
		}
		return aNeed;
	}

	/// <summary>
	/// Downloads the archives, then unpacks them one by one with the loading screen's progress; the server's
	/// list is kept in the cache when all are in.
	/// </summary>
	private IEnumerator Download(TUpdataVer iServerVer, List<TNGUI_BundleDataType> iNeed)
	{
		GAssetDLoad.sSetCode.IsFirstDownload = !File.Exists(GAssetDLoad.CachePath + cVerFile);
		List<byte[]> aArchives = new List<byte[]>();
		float aMaxSize = 0f;
		foreach (TNGUI_BundleDataType aRow in iNeed)
		{
			MLoadUI.Self.UpdateStartOne(aRow.DN);
			WWW aFile = new WWW(CSystem.sUpdateURL + aRow.DN);
			yield return aFile;
			if (aFile.error != null)
			{
				Fail(aFile.error);
				yield break;
			}
			aArchives.Add(aFile.bytes);
			aMaxSize += aFile.bytes.Length;
		}

		MLoadUI.Self.AddUpdateLoad(1, iNeed.Count, aMaxSize);
		float aSize = 0f;
		for (int i = 0; i < iNeed.Count; i++)
		{
			MLoadUI.Self.UpdateStartOne(iNeed[i].DN);
			yield return null;
			try
			{
				GAssetDLoad.Unpack(iNeed[i], aArchives[i]);
			}
			catch (Exception aErr)
			{
				Fail(aErr.Message);
				yield break;
			}
			aSize += aArchives[i].Length;
			GAssetDLoad.Progress = aSize / aMaxSize;
			MLoadUI.Self.UpdateLoadSize(aSize);
			MLoadUI.Self.UpdateLoadFin(aArchives[i].Length);
			yield return null;
		}
		XmlSaveLoad<TUpdataVer>.SaveXML(GAssetDLoad.CachePath + cVerFile, iServerVer);
		MLoadUI.Self.Clear();
	}

	private void Fail(string iText)
	{
		MLoadUI.Self.UpdateFail(iText);
		MLoadUI.Self.Clear();
		mLoadInfoUI.gameObject.SetActive(false);
	}
}

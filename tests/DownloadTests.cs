/*
 * Tests the update check that the start runs (TFTPUIMgr.CheckUpdate) against the web port of a
 * local GameServer, whose handlers and version number each test changes. From the order of the
 * steps, IDBtn is the reminder's later choice, LogginBtn downloads and CheckBtn ticks "don't ask
 * again". WithServer points the update URL at the server and afterwards restores the URL, resets
 * the cache folder and deletes the reminder file, so tests can run in any order. The last test
 * checks the queue of weekly Sunday talks kept in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class DownloadTests
{
	const string cTip = "UIRoot/Camera/Anchor/DownloadTip/";

	public DownloadTests(GameFixture iGame) { }

	/// <summary>
	/// Runs the start's download check against the server with the cache as the test leaves it; then empties
	/// the cache and forgets the reminder setting, as the other tests expect.
	/// </summary>
	static void WithServer(Action<Server.GameServer> iTest)
	{
		string aUrl = CSystem.sUpdateURL;
		// Whether the cache folder existed decides whether it is recreated, empty, after the test.
		bool aHadCache = Directory.Exists(GAssetDLoad.CachePath);
		using (var aServer = new Server.GameServer())
		{
			CSystem.sUpdateURL = "http://127.0.0.1:" + aServer.mWebPort + "/download/";
			try { iTest(aServer); }
			finally
			{
				CSystem.sUpdateURL = aUrl;
				if (Directory.Exists(GAssetDLoad.CachePath)) Directory.Delete(GAssetDLoad.CachePath, true);
				if (aHadCache) Directory.CreateDirectory(GAssetDLoad.CachePath);
				File.Delete(Path.Combine(Application.persistentDataPath, "ReminderSetting.xml"));
			}
		}
	}

	/// <summary>
	/// Starts the check as the start does; the flag is set when the start goes on to the tables.
	/// </summary>
	static bool[] StartCheck()
	{
		// An array is used because an iterator method cannot take a ref parameter; the coroutine
		// writes through the shared array and the caller sees it.
		bool[] aDone = { false };
		MGameSys.Self.StartCoroutine(Check(aDone));
		return aDone;
	}

	static IEnumerator Check(bool[] iDone)
	{
		// Yielding the nested coroutine makes this one wait until the whole check has finished.
		yield return MGameSys.Self.StartCoroutine(TFTPUIMgr.Self.CheckUpdate());
		iDone[0] = true;
	}

	static void Choose(string iBtn)
	{
		// The reminder panel comes up a few frames later, so the button is waited for before the
		// tap.
		Assert.True(GameFixture.RunUntil(() => GameObject.Find(cTip + iBtn) != null));
		GameFixture.Tap(GameObject.Find(cTip + iBtn));
	}

	/// <summary>
	/// CachePath is joined by plain concatenation, so it ends with a separator; a cached bundle is
	/// a folder of that name.
	/// </summary>
	static bool Cached(string iBundle) { return Directory.Exists(GAssetDLoad.CachePath + iBundle); }

	[Fact]
	public void FirstStartAsksLaterStartsWithWhatIsThereNowDownloadsAndTheNextStartAsksNothing()
	{
		WithServer(aServer =>
		{
			bool[] aDone = StartCheck();
			Choose("IDBtn");
			Assert.True(GameFixture.RunUntil(() => aDone[0]));
			Assert.False(Cached("SangoGemMonsterC"));

			// The text table's zip holds an empty file first, stored as it is.
			Func<System.Net.HttpListenerRequest, byte[]> aText = aServer.mFiles["/download/SangoGemUIText.zip"];
			// The handler now wraps the original archive: a stored empty entry first, then every
			// original entry under the same name.
			aServer.mFiles["/download/SangoGemUIText.zip"] = r =>
			{
				var aZip = new MemoryStream();
				using (var aOut = new ZipOutputStream(aZip))
				{
					aOut.PutNextEntry(new ZipEntry("Empty.txt") { CompressionMethod = CompressionMethod.Stored, Size = 0, Crc = 0 });
					using (var aIn = new ZipInputStream(new MemoryStream(aText(r))))
						for (ZipEntry aEntry; (aEntry = aIn.GetNextEntry()) != null; aIn.CopyTo(aOut)) aOut.PutNextEntry(new ZipEntry(aEntry.Name));
				}
				return aZip.ToArray();
			};
			aDone = StartCheck();
			Choose("LogginBtn");
			var aShown = new HashSet<string>();
			bool aOk = GameFixture.RunUntil(() =>
			{
				// Gathers every count text seen while the download runs; "1/4" shows four bundles
				// counted.
				aShown.Add(TFTPUIMgr.Self.mLoadInfoUI.GetComponent<TextMesh>("Count").text);
				return aDone[0];
			});
			Assert.True(aOk);
			Assert.Contains("1/4", aShown);
			foreach (string aBundle in new[] { "LoginMenu_4", "MainMenu_1", "SangoGemMonsterC", "SangoGemUIText" })
				foreach (string aFile in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Bundles", aBundle)))
					Assert.Equal(File.ReadAllBytes(aFile), File.ReadAllBytes(GAssetDLoad.CachePath + aBundle + "/" + Path.GetFileName(aFile)));
			Assert.Empty(File.ReadAllBytes(GAssetDLoad.CachePath + "SangoGemUIText/Empty.txt"));
			Assert.False(MLoadUI.Self.mPercentText.gameObject.activeSelf);

			// A third start with nothing new finishes without creating a reminder.
			aDone = StartCheck();
			Assert.True(GameFixture.RunUntil(() => aDone[0]));
			Assert.Null(TReminderManager.Self);
		});
	}

	[Fact]
	public void ABundleInTheCacheIsLoadedFromThere()
	{
		WithServer(aServer =>
		{
			bool[] aDone = StartCheck();
			Choose("LogginBtn");
			Assert.True(GameFixture.RunUntil(() => aDone[0]));
			// A file that only the cache holds; seeing it among the loaded assets shows the bundle
			// was read from the cache.
			File.WriteAllText(GAssetDLoad.CachePath + "MainMenu_1/Extra.txt", "x");

			var aNames = new List<string>();
			MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(new BundleInfoType("MainMenu_1"), iBundle =>
			{
				foreach (UnityEngine.Object aAsset in iBundle) aNames.Add(aAsset.name);
				// An empty enumerator, so the loader has nothing more to run after handing over
				// the assets.
				return new object[0].GetEnumerator();
			}));
			Assert.True(GameFixture.RunUntil(() => aNames.Count > 0));
			GAssetDLoad.FreeBundle(new BundleInfoType("MainMenu_1"));
			Assert.Contains("Extra", aNames);
		});
	}

	[Fact]
	public void ANewerVersionClearsTheCacheABrokenArchiveFailsWithNoPanelLeftAndDontAskAgainDownloadsTheNextUnasked()
	{
		WithServer(aServer =>
		{
			bool[] aDone = StartCheck();
			Choose("LogginBtn");
			Assert.True(GameFixture.RunUntil(() => aDone[0]));
			File.WriteAllText(GAssetDLoad.CachePath + "MainMenu_1/Old.txt", "x");

			// Version 2 with a broken archive: the failure shows and the reminder asks again; Later leaves no panel.
			var aMonster = aServer.mFiles["/download/SangoGemMonsterC.7z"];
			aServer.mBasicVer = 2;
			// Serves only the first half of the archive, so unpacking fails.
			aServer.mFiles["/download/SangoGemMonsterC.7z"] = r => { byte[] a = aMonster(r); return a.AsSpan(0, a.Length / 2).ToArray(); };
			aDone = StartCheck();
			Choose("LogginBtn");
			// The reminder asking again after the failure shows as its download button coming
			// back.
			Assert.True(GameFixture.RunUntil(() => GameObject.Find(cTip + "LogginBtn") != null));
			Assert.Contains("UpdateFail", MLoadUI.Self.mPercentText.text);
			// The newer version emptied the cache before the failed download.
			Assert.False(File.Exists(GAssetDLoad.CachePath + "MainMenu_1/Old.txt"));
			Assert.False(Cached("SangoGemMonsterC"));
			Choose("IDBtn");
			Assert.True(GameFixture.RunUntil(() => aDone[0]));
			Assert.False(TFTPUIMgr.Self.mLoadInfoUI.gameObject.activeSelf);

			// The archive mended, "don't ask again" ticked, now: downloaded. Version 3 then comes without the question.
			aServer.mFiles["/download/SangoGemMonsterC.7z"] = aMonster;
			aDone = StartCheck();
			Choose("CheckBtn");
			Choose("LogginBtn");
			Assert.True(GameFixture.RunUntil(() => aDone[0]));
			Assert.True(Cached("SangoGemMonsterC"));
			aServer.mBasicVer = 3;
			aDone = StartCheck();
			// The first wait ends on either outcome; the next line then requires that the start
			// finished without a reminder.
			Assert.True(GameFixture.RunUntil(() => aDone[0] || TReminderManager.Self != null));
			Assert.True(GameFixture.RunUntil(() => aDone[0]));
			Assert.Null(TReminderManager.Self);
			Assert.True(Cached("SangoGemMonsterC"));
			// The version file in the cache records the version just downloaded.
			Assert.Equal(3UL, XmlSaveLoad<TUpdataVer>.LoadXml(GAssetDLoad.CachePath + "UpdataVer.xml").BasicVer);
		});
	}

	[Fact]
	public void AnUnreachableServerShowsTheFailureAndTheStartGoesOn()
	{
		string aUrl = CSystem.sUpdateURL;
		// The server is started only to get a free port and disposed at once, so nothing listens
		// at that URL.
		var aServer = new Server.GameServer();
		CSystem.sUpdateURL = "http://127.0.0.1:" + aServer.mWebPort + "/download/";
		aServer.Dispose();
		try
		{
			bool[] aDone = StartCheck();
			Assert.True(GameFixture.RunUntil(() => aDone[0]));
			Assert.Null(TReminderManager.Self);
			Assert.Contains("UpdateFail", MLoadUI.Self.mPercentText.text);
		}
		finally { CSystem.sUpdateURL = aUrl; }
	}

	[Fact]
	public void SixSundaysStayQueuedAndAPassedWeekIsReplacedByTheNext()
	{
		// Keeps the player's own value so the finally block can put it back.
		string aSaved = PlayerPrefs.GetString("SundayPutTalk", "");
		try
		{
			PlayerPrefs.DeleteKey("SundayPutTalk");
			int aBefore = GPutTalk.Queued().Count;
			// With no saved record, Check queues six talks a week apart from the last Sunday it
			// saves.
			GSundayPutTalk.Check();
			DateTime aSunday = XmlSaveLoad<TSundayPutTalkDataType>.LoadXmlFromPlayerPrefs("SundayPutTalk").LastSunday;
			Assert.Equal(DayOfWeek.Sunday, aSunday.DayOfWeek);
			Assert.Equal(aBefore + 6, GPutTalk.Queued().Count);
			for (int i = 0; i < 6; i++)
				Assert.Contains(GPutTalk.Queued(), x => Math.Abs((x.Time - aSunday.AddDays(7 * i)).TotalSeconds) < 2);

			// A second check with the record unchanged queues nothing.
			GSundayPutTalk.Check();
			Assert.Equal(aBefore + 6, GPutTalk.Queued().Count);

			DateTime aToday = DateTime.Today.AddHours(10);
			// A LastSunday six days back with all six low mark bits set: one more talk is queued,
			// and one more falls on the time 35 days after the first Sunday.
			XmlSaveLoad<TSundayPutTalkDataType>.SaveXMLToPlayerPrefs(new TSundayPutTalkDataType { LastSunday = aToday.AddDays(-6), DataMark = 0x3F }, "SundayPutTalk");
			Predicate<GPutTalk.TPutTalk> aSixth = x => Math.Abs((x.Time - aSunday.AddDays(35)).TotalSeconds) < 2;
			int aSixths = GPutTalk.Queued().FindAll(aSixth).Count;
			GSundayPutTalk.Check();
			Assert.Equal(aBefore + 7, GPutTalk.Queued().Count);
			Assert.Equal(aSixths + 1, GPutTalk.Queued().FindAll(aSixth).Count);

			// LastSunday set to today with all marks still set: again exactly one more talk is
			// queued.
			XmlSaveLoad<TSundayPutTalkDataType>.SaveXMLToPlayerPrefs(new TSundayPutTalkDataType { LastSunday = aToday, DataMark = 0x3F }, "SundayPutTalk");
			GSundayPutTalk.Check();
			Assert.Equal(aBefore + 8, GPutTalk.Queued().Count);
		}
		finally
		{
			PlayerPrefs.SetString("SundayPutTalk", aSaved);
			PlayerPrefs.Save();
		}
	}
}

/*
 * Tests the archive helpers and the TDateTime JSON converter against files in a temporary folder.
 * xUnit builds a new instance for each test, so the constructor creates a fresh folder and Dispose
 * deletes it with everything in it.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Xunit;

public class ToolTests : IDisposable
{
	/// <summary>
	/// The "N" format gives 32 hex digits without dashes, so each instance gets a folder name of
	/// its own.
	/// </summary>
	readonly string mDir = Path.Combine(Path.GetTempPath(), "tools-" + Guid.NewGuid().ToString("N"));

	public ToolTests() { Directory.CreateDirectory(mDir); }
	public void Dispose() { Directory.Delete(mDir, true); }

	[Fact]
	public void SevenZipToolRoundTripsAFolderTreeCompressed()
	{
		string aSrc = Path.Combine(mDir, "in"), aOut = Path.Combine(mDir, "out"), aPack = Path.Combine(mDir, "pack.bin");
		Directory.CreateDirectory(Path.Combine(aSrc, "sub", "deep"));
		var aFiles = new[] { "a.txt", "sub/b.xml", "sub/deep/c.bytes" };
		long aTotal = 0;
		for (int i = 0; i < aFiles.Length; i++)
		{
			var aText = new StringBuilder();
			// Each file repeats one short phrase 400 times, so it compresses well.
			for (int j = 0; j < 400; j++) aText.Append("row ").Append(i).Append(" of the table;");
			File.WriteAllText(Path.Combine(aSrc, aFiles[i]), aText.ToString());
			// The text is ASCII and WriteAllText writes UTF-8 without a BOM, so this character
			// count equals the bytes written.
			aTotal += aText.Length;
		}

		SevenZipTool.Compression(aSrc, aPack);
		SevenZipTool.DeCompression(aPack, aOut);

		// The archive must come out under a quarter of the input size.
		Assert.True(new FileInfo(aPack).Length < aTotal / 4);
		foreach (string aFile in aFiles)
			Assert.Equal(File.ReadAllBytes(Path.Combine(aSrc, aFile)), File.ReadAllBytes(Path.Combine(aOut, aFile)));
	}

	[Fact]
	public void UnZipFileUnpacksEveryFileFlatIntoTheFolder()
	{
		// The trailing slash is needed because the expected paths are built by appending file
		// names directly.
		string aZip = Path.Combine(mDir, "a.zip"), aOut = Path.Combine(mDir, "out") + "/";
		Directory.CreateDirectory(aOut);
		// Disposing the stream finishes the archive and closes the file before UnZipFile opens it.
		using (var aStream = new ZipOutputStream(File.Create(aZip)))
			foreach (string aName in new[] { "one.txt", "dir/two.txt" })
			{
				aStream.PutNextEntry(new ZipEntry(aName));
				byte[] aData = Encoding.UTF8.GetBytes("content of " + aName);
				aStream.Write(aData, 0, aData.Length);
			}

		new UnZipClass().UnZipFile(aZip, aOut);

		Assert.Equal("content of one.txt", File.ReadAllText(aOut + "one.txt"));
		// The entry named under dir/ lands at the top of aOut, so folder parts of entry names are
		// dropped.
		Assert.Equal("content of dir/two.txt", File.ReadAllText(aOut + "two.txt"));
	}

	[Fact]
	public void TDateTimeIsWrittenAndReadAsMillisecondsSince1970()
	{
		// A DateTime converts to TDateTime implicitly.
		TDateTime aTime = new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Utc);

		string aJson = JsonConvert.SerializeObject(aTime);
		TDateTime aBack = JsonConvert.DeserializeObject<TDateTime>(aJson);

		// The value is written as a bare JSON number, not as a string.
		Assert.Equal("1588748889000", aJson);
		Assert.Equal(1588748889000L, aBack.JavaMilliSecond);
		Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Utc), aBack.DotNETDateTime.ToUniversalTime());
		// A date written as a JSON string is rejected.
		Assert.ThrowsAny<Exception>(() => JsonConvert.DeserializeObject<TDateTime>("\"2020-05-06\""));

		// AddSeconds changes aTime in place: 1.5 s moves the value from ...889000 to ...890500.
		aTime.AddSeconds(1.5);
		Assert.Equal("1588748890500", JsonConvert.SerializeObject(aTime));
	}
}

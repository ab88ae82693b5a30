// The server's download folder: the list of content versions (/download/UpdataVer.xml, a TUpdataVer at the server's
// basic version) and an archive of each bundle of the client's bundle path table (/download/<DN>), packed from the
// Bundles folder: a ".zip" DN as a zip, any other with SevenZipTool.
using System;
using System.IO;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;

namespace Server
{
	public static class Downloads
	{
		public const string cFolder = "/download/";

		public static void Add(GameServer iServer)
		{
			iServer.mPages[cFolder + "UpdataVer.xml"] = r => List(iServer.mBasicVer);
			var aRows = (TNGUI_BundleDataType[])new XmlSerializer(typeof(TNGUI_BundleDataType[])).Deserialize(
				File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Bundles", "BundleData", "BundlePath_SangoGemC.xml")));
			foreach (TNGUI_BundleDataType aRow in aRows)
			{
				TNGUI_BundleDataType aThis = aRow;
				iServer.mFiles[cFolder + aRow.DN] = r => Pack(aThis);
			}
		}

		/// <summary>
		/// The version list: the basic pack open at version iBasicVer.
		/// </summary>
		public static string List(ulong iBasicVer)
		{
			var aText = new StringWriter();
			new XmlSerializer(typeof(TUpdataVer)).Serialize(aText, new TUpdataVer { BasicVer = iBasicVer, BasicIsOpen = true });
			return aText.ToString();
		}

		public static byte[] Pack(TNGUI_BundleDataType iRow)
		{
			string aFolder = Path.Combine(AppContext.BaseDirectory, "Bundles", iRow.BN);
			if (iRow.DN.EndsWith(".zip"))
			{
				var aZip = new MemoryStream();
				using (var aOut = new ZipOutputStream(aZip))
				{
					foreach (string aFile in Directory.GetFiles(aFolder))
					{
						aOut.PutNextEntry(new ZipEntry(Path.GetFileName(aFile)));
						byte[] aBytes = File.ReadAllBytes(aFile);
						aOut.Write(aBytes, 0, aBytes.Length);
					}
				}
				return aZip.ToArray();
			}
			string aTemp = Path.GetTempFileName();
			try
			{
				SevenZipTool.Compression(aFolder, aTemp);
				return File.ReadAllBytes(aTemp);
			}
			finally { File.Delete(aTemp); }
		}
	}
}

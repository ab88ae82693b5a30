/*
 * Packs a directory tree into one LZMA-based archive file and unpacks such archives back into a
 * folder. The archive starts with the encoder's properties and an Int32 entry count, followed by
 * one record per folder or file in depth-first order. A folder record is a kind byte 2, an Int32
 * name length and the UTF-8 name; a file record is a kind byte 1, the Int64 unpacked and packed
 * sizes and the packed bytes, where name length, name and contents are compressed together. Both
 * directions reset and advance the shared counters mZCount and mZDoneCount.
 */
using System;
using System.Text;
using System.IO;
using SevenZip.Compression.LZMA;
using Encoder = SevenZip.Compression.LZMA.Encoder;
using Decoder = SevenZip.Compression.LZMA.Decoder;

public static class SevenZipTool
{
	/// <summary>
	/// Total number of entries for the current operation; archiving sets it by counting, unpacking
	/// reads it from the header.
	/// </summary>
	private static float mZCount;

	/// <summary>
	/// Entries handled so far; reset to zero whenever mZCount is set.
	/// </summary>
	private static float mZDoneCount;

	/// <summary>
	/// Counts each folder, everything inside it recursively, and then the files at this level. For
	/// a root with one subfolder holding two files plus one root file, this gives 1 + 2 + 1 = 4.
	/// </summary>
	private static int ToCountDataCount(string[] iFolderNameAy, string[] iFileNameAy)
	{
		int count = iFolderNameAy.Length;
		for (int i = 0; i < iFolderNameAy.Length; i++)
		{
			string[] directories = Directory.GetDirectories(iFolderNameAy[i]);
			string[] files = Directory.GetFiles(iFolderNameAy[i]);
			count += ToCountDataCount(directories, files);
		}
		// The null check covers only the file list; a null folder array would fail at the loop
		// above.
		if (iFileNameAy != null)
		{
			count += iFileNameAy.Length;
		}
		return count;
	}

	/// <summary>
	/// Writes every folder record before recursing into that folder, so on unpacking a directory
	/// always appears before anything placed inside it.
	/// </summary>
	private static void Compression(FileStream iFile, Encoder iCoder, int iBasePathLen, string[] iPathFolderAy, string[] iFileNameAy)
	{
		for (int i = 0; i < iPathFolderAy.Length; i++)
		{
			mZDoneCount += 1f;
			iFile.WriteByte(2);
			// iBasePathLen cuts off the root and its separator, so with root "C:/a" the path
			// "C:/a/b" is stored as "b".
			string folderName = iPathFolderAy[i].Substring(iBasePathLen);
			UnityEngine.Debug.Log(folderName);
			iFile.Write(BitConverter.GetBytes(Encoding.UTF8.GetByteCount(folderName)), 0, 4);
			byte[] nameBytes = Encoding.UTF8.GetBytes(folderName);
			iFile.Write(nameBytes, 0, nameBytes.Length);
			iFile.Flush();
			string[] directories = Directory.GetDirectories(iPathFolderAy[i]);
			string[] files = Directory.GetFiles(iPathFolderAy[i]);
			Compression(iFile, iCoder, iBasePathLen, directories, files);
		}
		for (int j = 0; j < iFileNameAy.Length; j++)
		{
			mZDoneCount += 1f;
			iFile.WriteByte(1);
			using (MemoryStream entryStream = new MemoryStream())
			{
				// Name and contents go into one buffer so both are compressed as a single LZMA
				// stream.
				string fileName = iFileNameAy[j].Substring(iBasePathLen);
				entryStream.Write(BitConverter.GetBytes(Encoding.UTF8.GetByteCount(fileName)), 0, 4);
				byte[] nameBytes = Encoding.UTF8.GetBytes(fileName);
				entryStream.Write(nameBytes, 0, nameBytes.Length);
				byte[] data;
				using (FileStream fileStream = new FileStream(iFileNameAy[j], FileMode.Open))
				{
					data = new byte[fileStream.Length];
					fileStream.Read(data, 0, (int)fileStream.Length);
				}
				entryStream.Write(data, 0, data.Length);
				entryStream.Position = 0L;
				// The unpacked size comes first so the decoder knows how many bytes to produce.
				iFile.Write(BitConverter.GetBytes(entryStream.Length), 0, 8);
				using (MemoryStream packedStream = new MemoryStream())
				{
					iCoder.Code(entryStream, packedStream, entryStream.Length, -1L, null);
					// Only the packed size is known after coding, so it is written here, ahead of
					// the packed bytes.
					iFile.Write(BitConverter.GetBytes(packedStream.Length), 0, 8);
					packedStream.Position = 0L;
					data = new byte[packedStream.Length];
					packedStream.Read(data, 0, (int)packedStream.Length);
				}
				iFile.Write(data, 0, data.Length);
				iFile.Flush();
			}
		}
	}

	public static void Compression(string iPathFolder, string iTargetFileName)
	{
		if (!Directory.Exists(iPathFolder))
		{
			return;
		}
		string[] directories = Directory.GetDirectories(iPathFolder);
		string[] files = Directory.GetFiles(iPathFolder);
		mZCount = ToCountDataCount(directories, files);
		mZDoneCount = 0f;
		Encoder coder = new Encoder();
		using (FileStream fileStream = new FileStream(iTargetFileName, FileMode.Create))
		{
			// The length passed to the recursive call is root length plus one, which strips the
			// separator from stored names.
			fileStream.Position = 0L;
			coder.WriteCoderProperties(fileStream);
			// The count is stored as Int32 even though it is kept as a float.
			fileStream.Write(BitConverter.GetBytes((int)mZCount), 0, 4);
			Compression(fileStream, coder, iPathFolder.Length + 1, directories, files);
		}
	}

	public static void DeCompression(string iSourceFileName, string iTargetPath)
	{
		if (!Directory.Exists(iTargetPath))
		{
			Directory.CreateDirectory(iTargetPath);
		}
		byte[] iByteArray;
		using (FileStream fileStream = new FileStream(iSourceFileName, FileMode.Open, FileAccess.Read))
		{
			iByteArray = new byte[fileStream.Length];
			fileStream.Read(iByteArray, 0, (int)fileStream.Length);
		}
		// The array is passed by ref because the next overload replaces the caller's reference
		// with an empty array.
		DeCompression(ref iByteArray, iTargetPath);
	}

	public static void DeCompression(ref byte[] iByteArray, string iTargetPath)
	{
		MemoryStream iMemory = new MemoryStream(iByteArray);
		// The MemoryStream still holds the original buffer; only the caller's variable is cleared.
		iByteArray = new byte[0];
		DeCompression(iMemory, iTargetPath);
	}

	/// <summary>
	/// A plain ordinal prefix test on the resolved full path.
	/// </summary>
	private static bool IsInsideFolder(string iBaseFullPath, string iPath)
	{
		string fullPath = Path.GetFullPath(iPath);
		return fullPath.StartsWith(iBaseFullPath, StringComparison.Ordinal);
	}

	public static void DeCompression(MemoryStream iMemory, string iTargetPath)
	{
		// The trailing slash lets stored names be appended directly, and it also ends the base
		// path used in the prefix test.
		iTargetPath += "/";
		string baseFullPath = Path.GetFullPath(iTargetPath);
		iMemory.Position = 0L;
		byte[] properties = new byte[5];
		// Reads the five property bytes that WriteCoderProperties put at the start of the archive.
		iMemory.Read(properties, 0, 5);
		Decoder decoder = new Decoder();
		decoder.SetDecoderProperties(properties);
		byte[] longBytes = new byte[8];
		byte[] intBytes = new byte[4];
		iMemory.Read(intBytes, 0, 4);
		mZCount = BitConverter.ToInt32(intBytes, 0);
		mZDoneCount = 0f;
		while (iMemory.Position < iMemory.Length)
		{
			// Any kind other than 1 or 2 reads nothing more, and the loop moves on to the next
			// byte.
			int kind = iMemory.ReadByte();
			if (kind == 1)
			{
				using (MemoryStream entryStream = new MemoryStream())
				{
					iMemory.Read(longBytes, 0, 8);
					long unpackedSize = BitConverter.ToInt64(longBytes, 0);
					iMemory.Read(longBytes, 0, 8);
					long packedSize = BitConverter.ToInt64(longBytes, 0);
					byte[] packed = new byte[packedSize];
					iMemory.Read(packed, 0, (int)packedSize);
					using (MemoryStream packedStream = new MemoryStream())
					{
						packedStream.Write(packed, 0, (int)packedSize);
						packedStream.Flush();
						packedStream.Position = 0L;
						decoder.Code(packedStream, entryStream, packedSize, unpackedSize, null);
						entryStream.Flush();
						entryStream.Position = 0L;
					}
					// The decoded entry starts with the name length and name, and the remaining
					// bytes are the file contents.
					entryStream.Read(intBytes, 0, 4);
					int nameLength = BitConverter.ToInt32(intBytes, 0);
					byte[] nameBytes = new byte[nameLength];
					entryStream.Read(nameBytes, 0, nameLength);
					string fileName = Encoding.UTF8.GetString(nameBytes);
					UnityEngine.Debug.Log(nameLength + ":" + fileName);
					// An entry whose resolved path falls outside the target folder is decoded but
					// not written; it still counts toward mZDoneCount.
					if (IsInsideFolder(baseFullPath, iTargetPath + fileName))
					{
						using (FileStream fileStream = new FileStream(iTargetPath + fileName, FileMode.Create))
						{
							long dataLength = entryStream.Length - entryStream.Position;
							byte[] data = new byte[dataLength];
							entryStream.Read(data, 0, (int)dataLength);
							fileStream.Write(data, 0, (int)dataLength);
							fileStream.Flush();
						}
					}
				}
				mZDoneCount += 1f;
			}
			else if (kind == 2)
			{
				iMemory.Read(intBytes, 0, 4);
				int nameLength = BitConverter.ToInt32(intBytes, 0);
				byte[] nameBytes = new byte[nameLength];
				iMemory.Read(nameBytes, 0, nameLength);
				string folderName = Encoding.UTF8.GetString(nameBytes);
				UnityEngine.Debug.Log(folderName);
				// An existing folder is left as it is.
				if (IsInsideFolder(baseFullPath, iTargetPath + folderName) && !Directory.Exists(iTargetPath + folderName))
				{
					Directory.CreateDirectory(iTargetPath + folderName);
				}
				mZDoneCount += 1f;
			}
		}
	}
}

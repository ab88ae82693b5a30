using System;
using System.Text;
using System.IO;
using SevenZip.Compression.LZMA;
using Encoder = SevenZip.Compression.LZMA.Encoder;
using Decoder = SevenZip.Compression.LZMA.Decoder;

public static class SevenZipTool
{
	private static float mZCount;

	private static float mZCount2;

	private static int ToCountDataCount(string[] iFolderNameAy, string[] iFileNameAy)
	{
		int num = iFolderNameAy.Length;
		for (int i = 0; i < iFolderNameAy.Length; i++)
		{
			string[] directories = Directory.GetDirectories(iFolderNameAy[i]);
			string[] files = Directory.GetFiles(iFolderNameAy[i]);
			num += ToCountDataCount(directories, files);
		}
		if (iFileNameAy != null)
		{
			num += iFileNameAy.Length;
		}
		return num;
	}

	private static void Compression(FileStream iFile, Encoder iCoder, int iBasePathLen, string[] iPathFolderAy, string[] iFileNameAy)
	{
		for (int i = 0; i < iPathFolderAy.Length; i++)
		{
			mZCount2 += 1f;
			iFile.WriteByte(2);
			string fileName = iPathFolderAy[i].Substring(iBasePathLen);
			UnityEngine.Debug.Log(fileName);
			iFile.Write(BitConverter.GetBytes(Encoding.UTF8.GetByteCount(fileName)), 0, 4);
			byte[] bytes = Encoding.UTF8.GetBytes(fileName);
			iFile.Write(bytes, 0, bytes.Length);
			iFile.Flush();
			string[] directories = Directory.GetDirectories(iPathFolderAy[i]);
			string[] files = Directory.GetFiles(iPathFolderAy[i]);
			Compression(iFile, iCoder, iBasePathLen, directories, files);
		}
		for (int j = 0; j < iFileNameAy.Length; j++)
		{
			mZCount2 += 1f;
			iFile.WriteByte(1);
			using (MemoryStream memoryStream = new MemoryStream())
			{
				string fileName2 = iFileNameAy[j].Substring(iBasePathLen);
				memoryStream.Write(BitConverter.GetBytes(Encoding.UTF8.GetByteCount(fileName2)), 0, 4);
				byte[] bytes2 = Encoding.UTF8.GetBytes(fileName2);
				memoryStream.Write(bytes2, 0, bytes2.Length);
				byte[] array;
				using (FileStream fileStream = new FileStream(iFileNameAy[j], FileMode.Open))
				{
					array = new byte[fileStream.Length];
					fileStream.Read(array, 0, (int)fileStream.Length);
				}
				memoryStream.Write(array, 0, array.Length);
				memoryStream.Position = 0L;
				iFile.Write(BitConverter.GetBytes(memoryStream.Length), 0, 8);
				using (MemoryStream memoryStream2 = new MemoryStream())
				{
					iCoder.Code(memoryStream, memoryStream2, memoryStream.Length, -1L, null);
					iFile.Write(BitConverter.GetBytes(memoryStream2.Length), 0, 8);
					memoryStream2.Position = 0L;
					array = new byte[memoryStream2.Length];
					memoryStream2.Read(array, 0, (int)memoryStream2.Length);
				}
				iFile.Write(array, 0, array.Length);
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
		mZCount2 = 0f;
		Encoder iCoder = new Encoder();
		using (FileStream fileStream = new FileStream(iTargetFileName, FileMode.Create))
		{
			fileStream.Position = 0L;
			iCoder.WriteCoderProperties(fileStream);
			fileStream.Write(BitConverter.GetBytes((int)mZCount), 0, 4);
			Compression(fileStream, iCoder, iPathFolder.Length + 1, directories, files);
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
		DeCompression(ref iByteArray, iTargetPath);
	}

	public static void DeCompression(ref byte[] iByteArray, string iTargetPath)
	{
		MemoryStream iMemory = new MemoryStream(iByteArray);
		iByteArray = new byte[0];
		DeCompression(iMemory, iTargetPath);
	}

	private static bool IsInsideFolder(string iBaseFullPath, string iPath)
	{
		string fullPath = Path.GetFullPath(iPath);
		return fullPath.StartsWith(iBaseFullPath, StringComparison.Ordinal);
	}

	public static void DeCompression(MemoryStream iMemory, string iTargetPath)
	{
		iTargetPath += "/";
		string baseFullPath = Path.GetFullPath(iTargetPath);
		iMemory.Position = 0L;
		byte[] array = new byte[5];
		iMemory.Read(array, 0, 5);
		Decoder decoder = new Decoder();
		decoder.SetDecoderProperties(array);
		byte[] array2 = new byte[8];
		byte[] array3 = new byte[4];
		iMemory.Read(array3, 0, 4);
		mZCount = BitConverter.ToInt32(array3, 0);
		mZCount2 = 0f;
		while (iMemory.Position < iMemory.Length)
		{
			int num = iMemory.ReadByte();
			if (num == 1)
			{
				using (MemoryStream memoryStream = new MemoryStream())
				{
					iMemory.Read(array2, 0, 8);
					long num2 = BitConverter.ToInt64(array2, 0);
					iMemory.Read(array2, 0, 8);
					long num3 = BitConverter.ToInt64(array2, 0);
					byte[] buffer = new byte[num3];
					iMemory.Read(buffer, 0, (int)num3);
					using (MemoryStream memoryStream2 = new MemoryStream())
					{
						memoryStream2.Write(buffer, 0, (int)num3);
						memoryStream2.Flush();
						memoryStream2.Position = 0L;
						decoder.Code(memoryStream2, memoryStream, num3, num2, null);
						memoryStream.Flush();
						memoryStream.Position = 0L;
					}
					memoryStream.Read(array3, 0, 4);
					int num4 = BitConverter.ToInt32(array3, 0);
					byte[] array4 = new byte[num4];
					memoryStream.Read(array4, 0, num4);
					string @string = Encoding.UTF8.GetString(array4);
					UnityEngine.Debug.Log(num4 + ":" + @string);
					if (IsInsideFolder(baseFullPath, iTargetPath + @string))
					{
						using (FileStream fileStream = new FileStream(iTargetPath + @string, FileMode.Create))
						{
							long num5 = memoryStream.Length - memoryStream.Position;
							byte[] buffer2 = new byte[num5];
							memoryStream.Read(buffer2, 0, (int)num5);
							fileStream.Write(buffer2, 0, (int)num5);
							fileStream.Flush();
						}
					}
				}
				mZCount2 += 1f;
			}
			else if (num == 2)
			{
				iMemory.Read(array3, 0, 4);
				int num6 = BitConverter.ToInt32(array3, 0);
				byte[] array5 = new byte[num6];
				iMemory.Read(array5, 0, num6);
				string string2 = Encoding.UTF8.GetString(array5);
				UnityEngine.Debug.Log(string2);
				if (IsInsideFolder(baseFullPath, iTargetPath + string2) && !Directory.Exists(iTargetPath + string2))
				{
					Directory.CreateDirectory(iTargetPath + string2);
				}
				mZCount2 += 1f;
			}
		}
	}
}

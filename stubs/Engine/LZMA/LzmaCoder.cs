// Stand-in for the LZMA SDK (C#) SevenZip Encoder/Decoder: raw LZMA streams coded by SharpCompress's LZMA.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
	public interface ICodeProgress
	{
		void SetProgress(long inSize, long outSize);
	}
}

namespace SevenZip.Compression.LZMA
{
	public class Encoder
	{
		// The SDK's defaults: lc 3, lp 0, pb 2, 4 MB dictionary; no end marker (the reader is told the size).
		LzmaEncoderProperties mProps = new LzmaEncoderProperties(false, 1 << 22);

		public void WriteCoderProperties(Stream outStream)
		{
			byte[] aProps = new LzmaStream(mProps, false, Stream.Null).Properties;
			outStream.Write(aProps, 0, aProps.Length);
		}

		// Codes inSize bytes of inStream (all of it when inSize < 0) as one raw LZMA stream.
		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			long aStart = progress != null ? outStream.Position : 0;
			LzmaStream aLzma = new LzmaStream(mProps, false, outStream);
			long aRead = Coder.Copy(inStream, aLzma, inSize);
			aLzma.Dispose(); // writes the last bytes; leaves outStream open
			if (progress != null)
				progress.SetProgress(aRead, outStream.Position - aStart);
		}
	}

	public class Decoder
	{
		byte[] mProps;

		public void SetDecoderProperties(byte[] properties)
		{
			if (properties == null || properties.Length < 5)
				throw new ArgumentException("LZMA properties need 5 bytes");
			mProps = (byte[])properties.Clone();
		}

		// Decodes outSize bytes (to the end mark when outSize < 0) from inSize coded bytes of inStream.
		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			LzmaStream aLzma = new LzmaStream(mProps, inStream, inSize, outSize);
			long aWritten = Coder.Copy(aLzma, outStream, outSize);
			if (progress != null)
				progress.SetProgress(inSize, aWritten);
		}
	}

	static class Coder
	{
		public static long Copy(Stream iFrom, Stream iTo, long iCount)
		{
			byte[] aBuf = new byte[81920];
			long aDone = 0;
			while (iCount < 0 || aDone < iCount)
			{
				int aWant = iCount < 0 ? aBuf.Length : (int)Math.Min(aBuf.Length, iCount - aDone);
				int aGot = iFrom.Read(aBuf, 0, aWant);
				if (aGot <= 0)
					break;
				iTo.Write(aBuf, 0, aGot);
				aDone += aGot;
			}
			return aDone;
		}
	}
}

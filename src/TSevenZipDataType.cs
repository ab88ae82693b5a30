/*
 * 7z unpack node: mode, file name and raw bytes, with child nodes in DataAy forming a tree.
 */
using SevenZip;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

/// <summary>
/// 7z解壓縮用的型態
/// </summary>
public struct TSevenZipDataType
{
    public byte FileMode;
    public string FileName;
    public byte[] ByteArray;
    public TSevenZipDataType[] DataAy;
}

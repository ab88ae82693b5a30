/*
 * Holds SizeKind, a string saying whether the update is a big or small file.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TUpdataSet
{
    public string SizeKind;        // 傳來的是大檔或小檔
}

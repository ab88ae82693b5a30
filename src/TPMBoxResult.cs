/*
 * Box result: the ID byte is followed by three padding bytes, then three ints and 64 material
 * bytes, for 80 bytes in total.
 */
using System;
using System.Runtime.InteropServices;

[Serializable]
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TPMBoxResult
{
    public byte ID;        // 結果值
	public int MN;        // 金錢音鈔
	public int SMN;       // 出陣晶片
	public int Diamond;     // 屠蘇酒
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
    public byte[] MaterialAy;// 素材
};

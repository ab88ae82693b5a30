/*
 * Battle result with fixed material and UGE byte arrays; with 4-byte packing it marshals to 120
 * bytes.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TWBResult
{
    public Int32 Money;
    public Int32 Reputation;
    public byte GBrand;
    public Int32 SportPoint;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
    public byte[] MaterialAy;      //size = c_MaxWBResultMaterial
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=32)]
    public byte[] UGEAy;           //size = c_MaxWBResultUGE
    public byte GiftCount;          // 道具數目
    public byte Kind;              // 撞道具種類
    /// <summary>
    /// Two pad bytes after Kind place Diamond at offset 116; GBrand likewise gets three pad bytes
    /// before SportPoint at offset 12.
    /// </summary>
    public Int32 Diamond;
};

using System;
using System.Runtime.InteropServices;

/// <summary>
/// With 4-byte packing, No is aligned to offset 8 after the smaller fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4), Serializable]
public struct TMissonResultItem
{
    public UInt16 ID;   //編號(武器或代表)
    public byte LV;     //等級
    public byte EQK;    //大分類 1.裝備 2.裝備配件
    public uint No;     //流水編號
    public byte Mark;	//內部使用
}

/*
 * Icon ownership entry with 4-byte packing; under default marshalling the IsUse bool takes four
 * bytes, not one.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TIconInfo
{
    public ushort ID;            // 圖示編號
    public ushort Index;         // 圖示索引
    public uint Serial;          // 流水號
    public bool IsUse;           // 判斷是否藏有該編號圖示
}

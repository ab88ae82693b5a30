/*
 * Gift entry packed to 1 byte, so its byte, ushort, int, byte, int and byte fields marshal as 13
 * contiguous bytes with no alignment padding.
 */
using System.Runtime.InteropServices;
using UnityEngine;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct TGiftType
{
    public byte Kind;                   // 種類
    public ushort TextID;               // 顯示的文字編號
    public int Value1;                 // 1號值
    public byte Value2;                 // 2號值
    public int Value3;                 // 3號值
    public byte Value4;                 // 4號值
}

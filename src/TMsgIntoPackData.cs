/*
 * One drop row: item id and level, drop count, and the id and level that drop.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct TMsgIntoPackData
{
    public UInt16 ID;	//編號(武器或代表)
    public byte Lv;	//等級
    public byte Drop;	//筆數
    public Int32 DID;	//掉落的編號
    public byte DLV;	//掉落的等級
};

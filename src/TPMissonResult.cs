/*
 * Mission result: war map id, reputation percent, money, diamond, 64 material bytes and a dropped
 * item array ITAy. Only MaterialAy has a fixed marshalled length.
 */
using System;
using System.Runtime.InteropServices;

[Serializable]
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TPMissonResult
{
    public Int32 WID;           //戰法地圖編號
    public byte Reputation;     //譽望獲得百分比
    public Int32 SMN;           //金錢
    public Int32 Diamond;       //屠蘇酒
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
    public byte[] MaterialAy;      //素材
    public TMissonResultItem[] ITAy;//Size = c_MaxMissonResultItem					//掉落的道具
};

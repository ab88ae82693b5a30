/*
 * Saved mission result: war map id, experience, money, an ITAy item array and a Mark byte.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4), Serializable]
public struct TMissonResultSave
{
    public Int32 WID;      //戰法地圖編號
    public Int32 EXP;      //經驗值
    public Int32 MN;       //金錢
    public TMissonResultItem[] ITAy;//道具清單Size = c_MaxMissonResultItem
    public byte Mark;       // 內定用
};

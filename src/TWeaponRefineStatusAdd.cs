/*
 * Weapon refine level row: level, cost, total cost and five fixed ten-entry arrays of per-level
 * and accumulated values.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TWeaponRefineStatusAdd
{
    public UInt16 LV;          //等級值
    public Int32 Cost;         //金錢花費
    public Int32 TotalCost;    //總花費
    /// <summary>
    /// Each array is fixed at ten Int32s, so the record marshals to 2 + 2 pad + 4 + 4 + 5 × 40 =
    /// 212 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
    public Int32[] CrystalCost;              //強化屬性
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
    public Int32[] TotalCrystalCost;         //強化屬性(目前累積值)
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
    public Int32[] Bonus;                    //強化值
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
    public Int32[] TotalBonus;               //強化值(累積值)
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
    public Int32[] DecomposeBonus;           //分解額外獎勵
}

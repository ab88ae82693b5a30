/*
 * One row of a level table: a level value, five growth fields and an experience amount, in
 * sequential layout with 4-byte packing.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TFilePlayerStatusAddC
{
    public ushort LV;          //等級值
    public ushort LPG;          //行動力/欲旅遊
    public ushort POG;          //行動力/符石
    public ushort FRG;          //隊員
    public ushort SLG;          //足輕
    public byte EQG;          //配裝
    public uint EXP;           //經驗值
}

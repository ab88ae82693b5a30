/*
 * Cleared team record: a TMMonsterData list, clear time, fight power, player name and fourteen
 * fixed padding bytes in Tmp, with 4-byte packing.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TMissonTeamData
{
    public TMMonsterData[] MDataAy;   //Size = c_MaxMMonsterKind          // 本身的怪物清單
    public TDateTime ClearTime;                     // 完成日期
    public int FightPower;                        // 戰力評價
    public WideChar16 PlayerName;                   // 玩家名子
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=14)]
    public byte[] Tmp;                              // 補滿用
}

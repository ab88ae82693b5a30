/*
 * Monster entry with levels, skills, bonuses and fixed equipment slots. Every array has a
 * ByValArray size, so the struct marshals to a fixed 56 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TMMonsterData
{
    public ushort ID;                 // 怪物兵號(兵才可用),X*10000 + 怪物號碼(裝備才可用)
    public byte LV;                   // 等級
    public byte MLV;                  // 最大等級
    public byte NSkillLv;             // 主動技等級
    public byte ASkillLv;             // 戰法技等級
    public byte FWP;                  // 屬性強化
    public byte EMK;                  // 預設裝備位置
    public byte Mark;                 //激活等級	1~5
    public byte HpBonus;              // 體力加成
    public byte AtkBonus;             // 攻擊加成
    public byte RhpBonus;             // 恢復加成
    /// <summary>
    /// EquipAy holds four 8-byte TMMEquipData entries starting at offset 12, after the twelve bytes
    /// of header fields.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
    public TMMEquipData[] EquipAy;     // 裝備武器                //size = 4
    public TMMEquipData Equip2nd;       // 職業裝備                //size = 1
    /// <summary>
    /// Equip2nd ends at offset 52, and these four Tmp bytes complete the 56.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
    public byte[] Tmp;
}

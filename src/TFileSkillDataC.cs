using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout with 4-byte packing, matching the binary skill data.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TFileSkillDataC
{
    public ushort ID;                  // 技能編號
    public int NameID;                // 名字
    public int DPTID;                 // 描述

    // 如果是主動技的部分，下面這段會用到
    public byte MLV;                   // 最大編號
    public byte FR;                    // 召喚槍率
    public byte MinCD;                 // 最小CD
    public byte EDSSD;                 // 戰鬥中途最對被打的次數
    // 被動技針對一般攻的顯示的圖示
    public byte STAR;
    public ushort STG;                 // 攻擊組
    /// <summary>
    /// Per the existing comment, values below 16 are active skills and values from 16 up are
    /// passive, so the same byte sets both the category and the active/passive split.
    /// </summary>
    public byte KIND;                  // 技能分類(0~18),主動技用小於16,超過16為被動技, 超過6才可以強化
    public byte RAG;                   // 技能適用範圍 (0:單體, 1:群體)
    public byte RC;                    // 技能給誰吃 (0:隊員, 1:敵人)
    public ushort Effect;              // 技能效果 (技能大分類) //傷害(0)/ 恢復(1) / 給BUFF(4) / 給DEBUFF(5) / 連擊(9)
    /// <summary>
    /// Float fields keep 4-byte alignment under Pack=4, so the bytes in front of them are padded.
    /// </summary>
    public float Modulus;             // 係數(多少%)(0~100)
    public float SecSkillNum;         // 副效果(如連擊則是吃幾格)
    public byte LDR;                   // 練度
    public byte NWR;                   // 新役 (置0)
    public byte SGE;                   // 殺氣 (置0)
    public ushort ICN;                 // 技能ICON編號
};

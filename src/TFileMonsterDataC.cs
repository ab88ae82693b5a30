using System;
using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout with 4-byte packing: changing a field's order or width misaligns every field
/// after it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TFileMonsterDataC
{
    public int ID;                    // 怪物編號
    public int NameID;                // 怪物Type
    public byte GRP;                   // 佔位
    public byte EME;                   // 預設坦克
    /// <summary>
    /// This byte decides which groups of fields below have meaning: the soldier-only block applies
    /// only when it marks a soldier.
    /// </summary>
    public byte EQK;                   // 大分類 0.兵 1.裝備 2.裝備配件

    // 兵才有的資料
    public ushort SEM;                 // 預設裝備
    public byte STAR;                  // 兵星等
    public ushort GVR;                 //武將編號
    /// <summary>
    /// Per the existing comment, this value wins when the record is written back, even if the other
    /// level caps below differ.
    /// </summary>
    public byte MLV;                   // 怪物最大等級,寫入檔案時也以此值為主
    public byte NLLV;                  // 怪物無激活最大等級
    public byte MLLV;                  // 怪物激活最大等級
    public byte LLVR;                  // 怪物覺醒最大等級
    /// <summary>
    /// HP and MHP are unsigned, so subtracting damage below zero wraps around to a huge value
    /// instead of going negative.
    /// </summary>
    public UInt32 HP;                  // 體力
    public UInt32 MHP;                 // 最大體力
    public ushort HPM;                 // 體力成長係數
    public ushort ATB;                 // 攻擊的係數
    public ushort MAT;                 // 最大攻擊的係數
    public ushort ATM;                 // 攻擊成長係數
    public ushort REB;                 // 恢復的係數
    public ushort MRE;                 // 最大回復的係數
    public ushort REM;                 // 恢復成長係數,單位%
    public UInt32 EXP;                 // 經驗值
    public int EID;                   // 裝備的經驗值
    public int PID;                   // 玩家編號
    /// <summary>
    /// The existing comment says eight kinds, but the array length is set by whoever fills it, not
    /// by this declaration.
    /// </summary>
    public int[] UIDAy;       // 大絕武器 8種
    public int EMN;                   // 預設最大防獬值
    public int MCN;                   // 預設最大技力值
    public byte FFT;                   // 女
    /// <summary>
    /// Listed range is 0 to 4; it should match the attribute byte in the other monster records.
    /// </summary>
    public byte FTR;                   // 屬性  0.木 1.火 2.水 3.黑暗 4.光明
    public ushort LK;                  // LinkKilla
    public ushort NK;                  // NextKilla
    public ushort ACK;                 // 主動技嗎 0~16
    public ushort KUR;                 // 主動技句嗎 0~2
    public int SEC;                   // 召喚怪物
    public int FMT;                   // 足輕預設位置
    public int BEE;                   // 大本營掉落
    /// <summary>
    /// These are fixed-width wide-character buffers, not managed strings, so their length is capped
    /// by the type.
    /// </summary>
    public WideChar16 BDT;              // 大本營掉落相關對應表類型
    public WideChar16 WPP;              // 武裝配置
    public byte AKA;                   // 成長類型
    public ushort WID;                 // 裝備武器編號
    public ushort FCT;                 // 武將編號
    public int BEM;                   // 陣法正確時，該武將陣法額外的消耗值
    public byte SKD;                   //武將技開始
    public byte SEX;                   //支閃網
    public int EEE;                   //武將技獨有技能編號
    public ushort WING;               //翅膀模型編號
};

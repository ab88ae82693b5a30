using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout with 4-byte packing; the order must match the data source.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TFileYYWarDataC
{
    public int MID;         // 編號
    public byte Kind;         // 種類
    public byte MWN;          //大關號數 Ex:一-#
    public int MNAID;         //大關名字 Ex:#-太陽門
    public int SNAID;         //小關名字 Ex:第一關-#
    public byte PBK;          //大本營號數 Ex:一區#號大本營 
    public byte SBK;          //大本營號數 Ex:一區#號大本營 
    public byte ENG;          // 體力
    public int NMN;           // 獲得
    public int RLM;         // 需求
    public byte VLM;          // 需求驗證 
    /// <summary>
    /// The existing comment marks this as old data kept next to RLM, so check which of the two the
    /// readers actually use.
    /// </summary>
    public int RLMS;        // 需求 舊資料
    public int MMID;        // 掉落道具
    public ushort Power;       // 戰力評估
    public byte WAN;          // 敵方足輕人數
    public ushort[] WAAy;     // 敵方足輕編號
    /// <summary>
    /// Support entries are a separate array; each one pairs an id with a count.
    /// </summary>
    public TYYWarHelpDataC[] HMT;//陣容支援  
    public byte PID;          // 玩家設定     
    public byte BKM;
    public byte PAK;
    public byte FIT;
    public byte WKF;
    public byte Fov;
};

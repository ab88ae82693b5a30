using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout with 4-byte packing; the file layout follows this exact field order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TFileWarDataC
{
    public int ID;            // 關卡編號
    public int NID;             // 對應(下一關) 關卡編號
    public byte WKD;          // 區域編號
    public ushort WID;         // 對應大地圖編號
    public int MWNID;       // 大關卡名稱
    public int SWNID;       // 小關卡名稱
    public byte Back;         // 對應地圖模型編號
    public byte BackSmall;     // 對應小地圖模型編號
    public ushort ENG;         // 損耗為體力
    public int MMID;        // 對應道具編號
    public ushort Power;       // 戰力評估值
    public byte WAN;          // 敵方足輕個數
    public ushort[] WAAy;     // 敵方足輕(0~2)
    /// <summary>
    /// Per the existing comment this applies only to stage ids above 20000, while Sun below applies
    /// only to ids below 20000.
    /// </summary>
    public ushort PID;         // 對戰玩家編號(關卡編號>20000)
    public byte BMU;          // 對戰玩家編號(-1為不使用,0為真1為假)
    public ushort Boss;        // 敵方BOSS足輕編號
    public ushort EID;         // 事件編號(blank=0)
    /// <summary>
    /// These bytes are unsigned, so the -1 "unused" mark in the existing comments is stored as 255.
    /// </summary>
    public byte PTC;          // 破城捶積分(-1為不使用)
    public byte FIT;          // 屬性條件(-1為不使用)
    public byte Sun;          // 太陽(關卡編號<20000)
    public byte Fog;          // 霧
    /// <summary>
    /// The existing comment lists only 0 to 3; other values have no listed meaning.
    /// </summary>
    public byte MKind;        // 地圖種類 (0:一般地圖 1:大本營地圖 2:菁英地圖 3:成就地圖)
    public byte Fov;          // 遠近 (0=遠 1=近)
    public byte[] Ele_C;      // 角色屬性 對戰屬性 
    public int ExtraLimit;  // 額外收集品索引
    public byte ContinueStage; // 連戰關卡次數 (遭遇戰時用來角色播動作)
    public int DataLookIndex; // 遭遇戰的小圖運鏡索引
    public int MWStoryID; // 大關劇情索引
    public int SWStoryID; // 小關劇情索引
    public byte WarFightMark;   // 連鬥Mark 第幾次
    public byte WarFightNumber; // 連鬥次數 數量
    /// <summary>
    /// This holds a stage id like NID above; both point to a following stage.
    /// </summary>
    public int NextWarID; // 指向下一關關卡id
}

using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout with 4-byte packing: reordering or retyping a field shifts every later field
/// in the binary data.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TFileMMonDataC
{
    public int ID;                 // 編號,對應人馬兵裝編號
    public int MS;         // 呼叫對應怪物編號
    public ushort MID;       // 卡片左上角編號
    public int ATK;        // 攻擊加成
    /// <summary>
    /// The existing comment limits this to 0 to 4, so anything outside that range is not a valid
    /// attribute.
    /// </summary>
    public byte ATR;        // 屬性 0 ~ 4
    public int HP;         // 體力加成
    public ushort DEF;       // 防禦加成
    public int BMN;         // 兵卡動作表編號
    public ushort MN;        // 傷害或回復量
    public ushort EXP;       // 經驗值
    public ushort IID;       // 圖示怪物編號
    public byte ILV;         // 怪物等級
    public ushort WID;       // 裝備武器編號
}

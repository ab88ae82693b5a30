/// <summary>
/// War stage record: ids, name text ids, reputation and money values, map object bytes, an enemy
/// unit id array WAAy, a boss id and assorted flag bytes.
/// </summary>
public struct TFilePushMapWarC
{
    public int ID;
    public int NID;
    public byte Kind;
    public ushort MWarID;
    public int MWarNameID;
    public int SWarNameID;
    public byte Reputation;
    public ushort SMoney;
    public ushort Back;
    public byte Flag;
    public byte Door;
    public byte BigObj;
    public ushort[] WAAy;                   //敵方一號足輕
    public ushort PID;
    public ushort Boss;
    public int FRM;
    public byte PTC;
    public byte FIT;
    public byte BMU;
    public byte CBox;
}

/// <summary>
/// A byte index into the guild manager can hold at most 256 distinct positions.
/// </summary>
public struct TGangType
{
    //公會ID
    public ushort GangID;
    //公會在公會管理甘中之Index
    public byte GangMIdx;
    //申請ID
    public ushort ApplyID;
    //申請在管理器中之Index
    public byte ApplyIdx;
    //申請公會冷卻時間
    public byte Delay;
    //人工加入公會每日次數
    public ushort DayDiamond;
}

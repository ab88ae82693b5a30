/// <summary>
/// Guild member row: id, post, granary and contribution totals, daily counters, exchange, name,
/// level, shown monster, apply time and online flag.
/// </summary>
public struct TMemberType
{
    public int mManID;
    public byte mPost;
    public int mAllGranary;
    public int mContribution;
    public int mMonContribution;
    public ushort mDayGranary;
    public int mDayContribution;
    public byte mDayStuff;
    public int mExchange;
    public string mName;
    public ushort mLevel;
    public TFMonsterData mMData;
    public TDateTime mDateTime;//<---公會申請時才需要
    public byte mOnline;//0=離線 1=在線

}

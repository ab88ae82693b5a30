/// <summary>
/// Award source for a settlement; None, value 5, means no award.
/// </summary>
public enum eAwardMode
{
    OnLine,
    Evaluate,
    LimitActivity,
    Boss,
    DSPVP,
    None        //目前結算沒有獎勵
}

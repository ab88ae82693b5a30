/// <summary>
/// For one MaterialID, lists Source values alongside the WarID and WarNameID arrays.
/// </summary>
public struct TMaterialSource
{
    public int MaterialID;
    public int[] Source;
    public int[] WarID;
    public int[] WarNameID;
}

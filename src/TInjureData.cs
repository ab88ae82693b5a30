/// <summary>
/// Damage ranking row: rank, name, attack value and its percent.
/// </summary>
public struct TInjureData
{
    public int Rank;
    public string Name;
    public uint AtkValue;
    public int Percent;
}

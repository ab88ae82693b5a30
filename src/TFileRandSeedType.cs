/// <summary>
/// Outer level of a two-level ushort table; each NumAy entry is a TFileRandSeedType2 row.
/// </summary>
public struct TFileRandSeedType
{
    public TFileRandSeedType2[] NumAy;
};

/// <summary>
/// Inner row of the two-level table: one ushort array, NumAy, whose length is set where it is
/// created.
/// </summary>
public struct TFileRandSeedType2
{
    public ushort[] NumAy;
};

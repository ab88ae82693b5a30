/// <summary>
/// Groups TMRMonsterType entries under one MK kind byte.
/// </summary>
public struct TMRMonsterType2
{
    public byte MK;
    public TMRMonsterType[] DataAy;//Size = c_MaxMRMonsterType
}

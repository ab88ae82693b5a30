/// <summary>
/// A monster id with two small kind codes.
/// </summary>
public struct TMRMonsterType
{
    public int ID;     // 怪物編號
    public byte MK;    // 怪物種類 (0:兵 1:裝備)
    public byte EQK;   // 英雄種類 0:一般 1:武裝 2:戰案
}

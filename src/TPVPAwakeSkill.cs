/// <summary>
/// Skill value applied over a number of rounds.
/// </summary>
public struct TPVPAwakeSkill
{
    public int ID;
    public float Value;
    public byte Round;
}

/*
 * Awakening skill row of four ints: awake count, skill id, needed equipment and a flag.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TOneAwakeSkill
{
    public int AwakeNum;
    public int SkillID;
    public int NeedEQ;
    public int AwakeFlag;
}

/*
 * Fixed-layout save record for one owned monster. It converts implicitly from a TFMonsterData,
 * copying identity and bonus fields while resetting levels and equipment.
 */
using System.Runtime.InteropServices;

#region (結構) 通訊字串
#pragma warning disable 414
public struct TSaveItem
{
    public ushort ID;
    public byte Lv;
    public byte AST2;
    public uint Experience;
    public byte NSkillLv;
    public byte ASkillLv;
    public byte HPLv;
    public byte RHPLv, ATKLv, FWP, EMK;
    /// <summary>
    /// Marshalled as exactly three inline elements; a default-constructed struct leaves it null, so
    /// build the struct with a constructor before indexing it.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I2, SizeConst = 3)]
    public ushort[] EquipAy;
    public byte Mark;
    public uint NumStack;
    public byte HpBonus;
    public byte AtkBonus;
    public byte RhpBonus;
    public byte No2, No3;
    public ushort Equip2;
    public byte Mark2;

    /// <summary>
    /// The argument is ignored; this gives level 1, every other field zero and a three-slot
    /// EquipAy.
    /// </summary>
    public TSaveItem(bool iValue)
    {
        ID = 0;
        Lv = 1;
        FWP = 0; EMK = 0; HPLv = 0; RHPLv = 0; ATKLv = 0;
        NSkillLv = 0;
        ASkillLv = 0;
        AST2 = 0;
        Experience = 0;
        Mark = 0;
        NumStack = 0;
        EquipAy = new ushort[3];
        HpBonus = AtkBonus = RhpBonus = 0;
        No2 = No3 = 0;
        Mark2 = 0;
        Equip2 = 0;
    }

    public TSaveItem(TFMonsterData iValue)
    {
        // The cast truncates IDs above 65535, e.g. 70000 becomes 4464.
        ID = (ushort)iValue.ID;
        Lv = iValue.LV;
        FWP = iValue.FWP; EMK = iValue.EMK; HPLv = RHPLv = ATKLv = 0;
        NSkillLv = ASkillLv = AST2 = 0;
        Experience = 0;
        Mark = iValue.Mark;
        NumStack = 0;
        // Equipment is not carried over: all three slots and Equip2 are 0, meaning empty.
        EquipAy = new ushort[3];
        HpBonus = iValue.HpBonus; AtkBonus = iValue.AtkBonus; RhpBonus = iValue.RhpBonus;
        No2 = No3 = 0;
        Mark2 = iValue.Mark2;
        Equip2 = 0;
    }

    public static implicit operator TSaveItem(TFMonsterData iValue)
    {
        return new TSaveItem(iValue);
    }
}
#pragma warning restore 414
#endregion (結構) 通訊字串

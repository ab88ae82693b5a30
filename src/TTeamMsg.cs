/*
 * Monster and equipment records built from save data, with implicit conversions from TSaveItem and
 * TSaveEItem. Converting a TSaveItem resolves its equipment slot numbers against the current
 * player's list in GManData.mPlayer.EItemAy, so that list must be loaded first.
 */
using System.Runtime.InteropServices;

#region (結構) 通訊字串
#pragma warning disable 414
public struct TFMonsterData
{
    public int ID;
    public byte LV;
    [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.Struct, SizeConst = 3)]
    public TFMonsterEquipData[] EDataAy;
    public byte FWP, EMK, Mark, HpBonus, AtkBonus, RhpBonus, Mark2;
    public TFMonsterEquipData Equip2;

    public TFMonsterData(int iID, byte iLV, byte iNSkillLv,
        byte iHPLv, byte iRHPLv, byte iATKLv, byte iHpBonus, byte iAtkBonus, byte iRhpBonus)
    {
        ID = iID;
        LV = iLV;
        // Three empty equipment slots and an empty Equip2 slot; only ID, level and the three
        // bonuses are taken from the arguments.
        EDataAy = new TFMonsterEquipData[3];
        EMK = 0; FWP = 0; Mark = 0; HpBonus = iHpBonus; AtkBonus = iAtkBonus; RhpBonus = iRhpBonus;
        Mark2 = 0;
        Equip2 = new TFMonsterEquipData();
    }

    public TFMonsterData(TSaveItem iValue)
    {
        ID = iValue.ID;
        LV = iValue.Lv;
        EDataAy = new TFMonsterEquipData[3];
        for(int i = 0; i < EDataAy.Length; i++)
        {
            // Slot values are 1-based positions in EItemAy, with 0 meaning empty, e.g. EquipAy[1]
            // = 5 reads EItemAy[4]; iValue.EquipAy must hold at least three entries.
            if (iValue.EquipAy[i] == 0)
            {
                EDataAy[i] = new TFMonsterEquipData();
            }
            else
            {
                EDataAy[i] = GManData.mPlayer.EItemAy[iValue.EquipAy[i] - 1];
            }
        }
        Mark = iValue.Mark;
        EMK = iValue.EMK;
        FWP = iValue.FWP;
        HpBonus = iValue.HpBonus;
        AtkBonus = iValue.AtkBonus;
        RhpBonus = iValue.RhpBonus;
        // Equip2 follows the same 1-based rule as the three slots.
        if (iValue.Equip2 == 0)
        {
            Equip2 = new TFMonsterEquipData();
        }
        else
        {
            Equip2 = GManData.mPlayer.EItemAy[iValue.Equip2 - 1];
        }
        Mark2 = iValue.Mark2;
    }

    public static implicit operator TFMonsterData(TSaveItem iValue)
    {
        return new TFMonsterData(iValue);
    }
}
#pragma warning restore 414
#endregion (結構) 通訊字串

#region (結構) 通訊字串
#pragma warning disable 414

public struct TFMonsterEquipData
{
    public ushort ID;
    public byte AddLv, SLv, Mark;

    public TFMonsterEquipData(TSaveEItem iValue)
    {
        // Copies only ID, AddLv, SLv and Mark.
        ID = iValue.ID;
        AddLv = iValue.AddLv;
        SLv = iValue.SLv;
        Mark = iValue.Mark;
    }
    public static implicit operator TFMonsterEquipData(TSaveEItem iValue)
    {
        return new TFMonsterEquipData(iValue);
    }
}

#pragma warning restore 414

#endregion (結構) 通訊字串

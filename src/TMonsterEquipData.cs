/*
 * Holds two arrays: TSaveItem entries in MData and TSaveEItem entries in EData.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TMonsterEquipData
{
    public TSaveItem[] MData;    //Size = c_MaxMonsterSoul
    public TSaveEItem[] EData;   //Size = c_MaxEquipSoul
}

/*
 * Stage result: MID, experience, coins and a TSqlIntoPackData monster array.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct TSqlIntoOKData
{
    public UInt16 MID;		//災卡編號
    public Int32 EXP;
    public Int32 Coin;
    public TSqlIntoPackData[] MonsterAy;//Size = c_MaxMonsterInto
};

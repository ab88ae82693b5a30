/*
 * PVP rank-to-reward row of eleven Int32 fields: rank, money and reputation values, their active
 * variants and four DS fields, making 44 bytes with no padding.
 */
using System;
using System.Runtime.InteropServices;

/*
功能:
    Pvp排名與獎勵對應表
 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct TPVPRankAwardData
{
    public Int32 Rank;
    public Int32 Money;
    public Int32 SMoney;
    public Int32 Reputation;
    public Int32 GBrand;
    public Int32 ActiveReputation;
    public Int32 ActiveGBrand;
    public Int32 DSMoney;
    public Int32 DSDiamond;
    public Int32 DSLCount;
    public Int32 DSSCount;
};

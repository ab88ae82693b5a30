/*
 * Stage reward data: MID plus a jagged array of TMsgIntoPackData rows, where each row can have its
 * own length.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct TMsgIntoOKData
{
    public UInt16 MID;		//關卡編號
    public TMsgIntoPackData[][] DataAy;//Size = c_MaxMissonRewardInto
};

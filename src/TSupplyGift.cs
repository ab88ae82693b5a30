/*
 * Wraps a TPointGift array, DataAy.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TSupplyGift
{
    public TPointGift[] DataAy;//Size = c_MaxSupplyGift
}

/*
 * Formation variant made of 24 byte fields, which marshals as 24 bytes with no padding.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TSubFormation
{
    public byte MLV;
    public byte SCD;
    public byte WTR;
    public byte FIR;
    public byte WOD;
    public byte DRK;
    public byte LGT;
    public byte HET;
    public byte RND;
    /// <summary>
    /// The B-prefixed fields repeat the element fields WTR to RND. The S-prefixed four repeat SHU,
    /// WEI, WU and OTHER.
    /// </summary>
    public byte BWTR;
    public byte BFIR;
    public byte BWOD;
    public byte BDRK;
    public byte BLGT;
    public byte BHET;
    public byte BRND;
    public byte SSHU;
    public byte SWEI;
    public byte SWU;
    public byte SOTHER;
    public byte SHU;
    public byte WEI;
    public byte WU;
    public byte OTHER;
}

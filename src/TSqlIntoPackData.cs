/*
 * Packed to 1 byte, so the fields take 4+1+1+1+2+2+2 = 13 bytes with no padding.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct TSqlIntoPackData
{
    public Int32 ID;	//preview
    public byte LV;
    public byte SK;
    public byte TM;
    public UInt16 ATO;
    public UInt16 DEO;
    public UInt16 REO;
}

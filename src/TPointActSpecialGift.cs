/*
 * A TPointGift list, DataAy, with the Point value that the group stands for.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TPointActSpecialGift
{
    public TPointGift[] DataAy;//Size = c_MaxPointActGift
    public int Point;   //此王朝代表的兌獎點數
}

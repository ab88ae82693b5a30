/*
 * Point shop gift made of six int fields and a three-int ValueAy, 36 marshalled bytes in all.
 * BuyCountLimit treats 0 and -1 as special cases.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TPointGift
{
    public int ID;
    public int BuyCountLimit;    //購買上限:0為不可購買，-1表無限:
    public int Point;            //單次花費點數
    public int TotalPoint;       //總累積點數
    public int Kind;             //獎品種類
    public int TextID;           //文字訊息ID
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
    public int[] ValueAy;        // 紀錄獎品編號、數量的陣列
}

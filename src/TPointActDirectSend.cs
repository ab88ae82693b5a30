using System.Runtime.InteropServices;


/// <summary>
/// With 4-byte packing, padding follows each byte field that sits in front of an int.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TPointActDirectSend
{
    public byte IsOpen;     // 此檔案是否有功能
    public int NameID;     // 此堆棧是用來
    public int PointNeed;  // 幾點
    public int DateID;    // 多久換一次(1.活動週期 2.自然週期(所有活動共通週期)
    public byte Kind;       // 獎品種類
    public byte IsSecretSoldier; // 此剩下稀客天數是否要計算職務加成(Y = 1, N = 0)
    /// <summary>
    /// Four inline ints; their meaning depends on Kind.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
    public int[] ValueAy; //陣列
}

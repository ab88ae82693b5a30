/*
 * Saved equipment item; with 4-byte packing, No starts at offset 8 after three pad bytes, for 12
 * bytes in all.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TSaveEItem
{
    public ushort ID;            // 裝備編號
    public byte AddLv;           // 強化等級
    public byte SLv;             // 武將等級
    public byte Mark;            // 用來記錄該物品是否被標示(針對結果清單用)
    public uint No;              // 叢北端所給流水號
}

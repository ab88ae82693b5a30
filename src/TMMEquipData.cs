/*
 * Monster equipment slot entry with 4-byte packing.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TMMEquipData
{
    public ushort ID;                // 裝備編號
    public byte AddLv;               // 強化等級
    public byte SLv;                 // 武將等級
    public byte Mark;                // 記錄用 若為已激活的裝備會被標記為1
    /// <summary>
    /// Tmp brings the marshalled size to 2 + 1 + 1 + 1 + 3 = 8 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
    public byte[] Tmp;               // 補滿用
}

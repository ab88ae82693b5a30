/*
 * Packet header packed to 1 byte, so it marshals as six bytes with no padding: two ushorts, then
 * MsgNo and SubNo.
 */
using System.Runtime.InteropServices;
using UnityEngine;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct TGateHeader
{
    public ushort Header;
    public ushort PacketLen;
    public byte MsgNo;
    public byte SubNo;
}

/*
 * Wraps a single LastLeaderID int in a sequential layout with 4-byte packing.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TLastLeaderData
{
    public int LastLeaderID;
}

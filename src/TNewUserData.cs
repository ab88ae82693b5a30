/*
 * Holds a single mIsUserTeach flag in a sequential struct with 4-byte packing.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TNewUserData
{
    public bool mIsUserTeach;
}

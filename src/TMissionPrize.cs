/*
 * Prize entry packed to 1 byte, so Kind, ID and Num marshal as 9 contiguous bytes.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

[StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
public struct TMissionPrize
{
    public byte Kind;
    public int ID;
    public int Num;
};

/*
 * Pairs a uint ManID with a byte Index.
 */
using System;

public struct TFriendIndex
{
    public uint ManID;
    public byte Index;
}

using System;

/// <summary>
/// Three combo counters, each 16 bits.
/// </summary>
public struct TPVPCombo
{
    public UInt16 BigCombo;
    public UInt16 MiddleCombo;
    public UInt16 SmallCombo;
}

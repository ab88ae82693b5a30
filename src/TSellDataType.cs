/// <summary>
/// IDXAy and NoAy are parallel, and Num gives how many entries are in use.
/// </summary>
public struct TSellDataType
{
    public byte Num;
    public ushort[] IDXAy;//Size = c_MaxMSoldierWareSell
    public uint[] NoAy;//Size = c_MaxMSoldierWareSell
}

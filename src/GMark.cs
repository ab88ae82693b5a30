/// <summary>
/// Bit flags kept in a byte or a byte array; bits count from 0.
/// </summary>
public static class GMark {
    public static bool Is(byte iValue, int iBit) {
        return (iValue & (1 << iBit)) != 0;
    }

    public static void Is(ref byte iValue, int iBit, bool iOn) {
        if (iOn)
            iValue = (byte)(iValue | (1 << iBit));
        else
            iValue = (byte)(iValue & ~(1 << iBit));
    }

    // Bit iIdx % 8 of byte iIdx / 8.
    public static bool Is(byte[] iAy, int iIdx) {
        return Is(iAy[iIdx / 8], iIdx % 8);
    }

    public static void Is(ref byte[] iAy, int iIdx, bool iOn) {
        Is(ref iAy[iIdx / 8], iIdx % 8, iOn);
    }
}

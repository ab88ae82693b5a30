/*
 * Support entry: MID and MLV, 8 bytes in all because MLV is followed by three pad bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TYYWarHelpDataC
{
    public int MID;		//道具編號
    public byte MLV;		//人數   
};

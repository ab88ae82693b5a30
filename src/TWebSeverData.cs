using System;
using System.Runtime.InteropServices;


/// <summary>
/// Each open flag byte sits next to its address string; keep the pairs aligned.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TWebSeverData
{
    public byte IsTWOpen;       // TW 伺服器是否開啟
	public String TW;           // TW
    public byte IsHKOpen;       // HK 伺服器是否開啟
    public String HK;           // HK
    public byte IsSCOpen;       // SC 伺服器是否開啟
	public String SC;           // SC
    public byte IsENOpen;       // EN 伺服器是否開啟
	public String EN;           // EN
    /// <summary>
    /// The debug server has its own flag, kept separate from the regional servers.
    /// </summary>
    public byte IsDebugOpen;    // Debug 伺服器是否開啟
	public String DebugUrl;     // Debug IP
    public byte IsMaOpen;       // 馬來西亞 伺服器是否開啟
	public String Ma;           // 馬來西亞
    public byte IsTaiOpen;       // 泰國 伺服器是否開啟
	public String Tai;           // 泰國
    public byte IsKrOpen;       // 韓文 伺服器是否開啟
	public String Kr;           //  韓文
    public byte IsIdOpen;       // 印尼 伺服器是否開啟
	public String Id;           //  印尼
}

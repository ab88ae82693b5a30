/*
 * Server list entry: number, name and IP strings plus a State byte that tells whether the server
 * is open.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TSeverInfoData
{
    public String Num;          // 伺服器編號
    public String SeverName;    // 伺服器名稱
    public String SeverIP;      // 伺服器IP
    public byte State;          // 該伺服器的開啟狀態
}

/*
 * Server entry: name text id, IP and four region flag bytes.
 */
using System;

/*
功能:
    紀錄Sever資料的結構
 */
public struct TSeverData
{
    public Int32 NameID;
    public String IP;
    public byte TW;
    public byte HK;
    public byte SC;
    public byte EN;
}

using System;
using System.Runtime.InteropServices;

/// <summary>
/// DataMark records which date format LastSunday was saved in, and the existing comment lists codes
/// 0 to 3.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TSundayPutTalkDataType
{
    public DateTime LastSunday; //上次顯示的日期
    public byte DataMark; // 檔案格式標示(0:aaaa-mm-dd(java用 1:TDateTime 2:DateData 3:其他")
}

/*
 * Timed mission bonus record holding a mission id, a weekday and hour window, legion settings,
 * fight power and an element requirement. The start and end moments appear twice: as the TDateTime
 * fields StartT and EndT, and again as separate year, month, day and hour ints.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TFileMissonBonusTimeC
{
    public int MID;
    public byte BKD;
    public ushort CMarkID;
    public byte UseIDX;
    public byte MUseNum;
    public byte WKD;
    public byte WStartH;
    public byte WEndH;
    public TDateTime StartT;
    public TDateTime EndT;
    public bool IsPoint;
    public int FightPower;
    public byte Group;
    public byte GroupLv;
    public int LMID;
    public byte LStatus;
    public byte LGRP;         //軍團類型    0:一般軍   1:特殊軍(荒野秘法會,中國文化慶典)
    public byte LMinS;         //軍團人數限制
    public byte LMaxS;
    public int LSPT;           //轉成時間5位
    public int LWarID;
    public ushort LLeader;
    public byte ELE;                    // 關卡屬性要求

    // 開始結束時間的變成DateTime
    public int StartYear;
    public int StartMonth;
    public int StartDay;
    public int StartHour;

    /// <summary>
    /// The End fields use the same year, month, day and hour split as the Start fields above.
    /// </summary>
    public int EndYear;
    public int EndMonth;
    public int EndDay;
    public int EndHour;
};

/*
 * Cost and reward row for one guild build step: operation count, money and diamond costs, and
 * granary and contribution increases.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct TGuildBuildTimesData
{
    //操作次數
    public byte BuildNumber;
    //金錢數量
    public int BuildMoney;
    //計費貨幣數量
    public int BuildDiamond;
    //糧食倉庫增加數量
    public int BuildGranary;
    //公會貢獻度增加數量
    public int BuildContribute;
};

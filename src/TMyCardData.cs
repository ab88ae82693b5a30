using System;

/// <summary>
/// Exchange counts are kept per region for each point tier.
/// </summary>
public struct TMyCardData
{
    public int Index;   // 編號
    public int Point;   // 點數
    public int JewelCountTW;      // 台版兌換礦石數 
    public int JewelCountHK;      // 香港版兌換礦石數 
    public int JewelCountCN;      // 大陸版兌換礦石數 
}

using System;

/// <summary>
/// Same fields as TMyCardData: one point tier with per-region counts.
/// </summary>
public struct TNineEightXCardData
{
    public int Index;   // 編號
    public int Point;   // 點數
    public int JewelCountTW;      // 台版兌換礦石數 
    public int JewelCountHK;      // 香港版兌換礦石數 
    public int JewelCountCN;      // 大陸版兌換礦石數 
}

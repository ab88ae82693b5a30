/*
 * Flat table of integer ids keyed by Index: one for the top seven, one each for slots 8 to 10, two
 * banners and twenty packs.
 */
using System;

public struct TKachaContent
{
	public int Index;
	public int IDForTop7;
	public int IDFor8;
	public int IDFor9;
	public int IDFor10;
    public int IDForBanner_1;
    public int IDForBanner_2;
    public int IDForPack_1;
    public int IDForPack_2;
    public int IDForPack_3;
    public int IDForPack_4;
    public int IDForPack_5;
    public int IDForPack_6;
    public int IDForPack_7;
    public int IDForPack_8;
    public int IDForPack_9;
    public int IDForPack_10;
    public int IDForPack_11;
    public int IDForPack_12;
    public int IDForPack_13;
    public int IDForPack_14;
    public int IDForPack_15;
    public int IDForPack_16;
    /// <summary>
    /// Packs 16 through 20 each carry a second _Top10 id next to the plain one, which adds five
    /// fields in all.
    /// </summary>
    public int IDForPack_16_Top10;
    public int IDForPack_17;
    public int IDForPack_17_Top10;
    public int IDForPack_18;
    public int IDForPack_18_Top10;
    public int IDForPack_19;
    public int IDForPack_19_Top10;
    public int IDForPack_20;
    public int IDForPack_20_Top10;
}

/*
 * One history text, keyed by LoadID, in Chinese, simplified Chinese and English.
 */
using System;

public struct TMonsterHistory
{
    public ushort LoadID;
    public String Chinese;
    public String SimplifiedChinese;
    public String English;
}

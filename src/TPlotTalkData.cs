/*
 * One plot line, keyed by stage ID, in six language strings.
 */
using System;

public struct TPlotTalkData
{
    public UInt16 ID;	//關卡編號
    public String Chinese;
    public String SimplifiedChinese;
    public String English;
    public String Thailand;
    public String Korea;
    public String Indonesia;
}

using System;
using System.Runtime.InteropServices;

/// <summary>
/// The colour is split into four floats; TRoomFogSetting keeps the same colour as a Color.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TRoomFogInfo
{
    public Int32 roomId;        // 王朝ID
    /// <summary>
    /// Density and curve values are carried straight over into TRoomFogSetting.
    /// </summary>
    public float fogDensity;    // 迷霧比重
    public float fogColorR;     // 顏色值 紅
    public float fogColorG;     // 顏色值 綠
    public float fogColorB;     // 顏色值 藍
    public float fogColorA;     // 顏色值 透明度
    public float curved;        // 曲度
}

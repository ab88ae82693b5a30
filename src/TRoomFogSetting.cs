/*
 * Fog on/off switch, density, Unity Color and curve value for a room.
 */
using UnityEngine;

public struct TRoomFogSetting
{
    public bool isFog;              // 開關
    public float fogDensity;        // 霧比重
    public Color fogColor;          // 顏色
    public float curved;            // 曲度
}

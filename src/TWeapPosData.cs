/*
 * Named weapon placement: position, rotation and scale as Vector3 values.
 */
using System;
using UnityEngine;

public struct TWeapPosData
{
    public String Name;
    public Vector3 Pos;     // 武器的位置
    public Vector3 Rot;     // 武器的角度
    public Vector3 Scale;   // 武器的大小
}

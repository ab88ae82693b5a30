using System;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Sequential layout with 4-byte packing; X and Y are whole-number positions.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4), Serializable]
public struct TMissionHint
{
    public UInt16 ID;               //兗者編號
    public byte Kind;               //提示種類 : 0-NPC
    /// <summary>
    /// Per the existing comment, 0 means outdoors and 1 to 3 are stacked positions.
    /// </summary>
    public UInt16 Scene;            //場所 : 0-室外;1,2,3相堆疊位置
    public int X;                   //X軸
    public int Y;                   //Y軸       
    public int EventID;             //觸發事件
    public int HintBtnID;           //提示按鈕文字編號
    public int IconNo;              //圖示編號
    public int EffectNo;            //特效編號
};

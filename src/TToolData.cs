/*
 * Inventory slot state: item index, its GameObject and UIButtonMessage, usable and take-off flags,
 * kind, and whether it is on screen.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TToolData
{
    public UInt16 EItemIdx;        // 道具編號
    public GameObject Obj;         // 每個道具的GameObject
    public UIButtonMessage BtnEvent; // GameObject有UIButtonMessage
    public bool IsUse;             // 判斷該道具格子是否可以使用
    public bool IsTakeoff;         // 判斷是否為裝被的道具
    public byte Kind;             // 道具種類
    public bool Show;			//用來得知是否在畫面顯示的範圍內，若否則直接由memory deleted
}

/*
 * One mission step: hint and tracking text, the event that completes it, which dialog set in that
 * event fires, and the TMissionHint NPC entries.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4), Serializable]
public struct TMissionStep
{
    public WideChar200 HintTextID;           //步驟提示文字編號
    public int EventID;                     //完成步驟觸發事件編號
    public UInt16 EventTouchIndex;          //完成步驟觸發事件中，會跳出對白，而其中需要觸發第幾個對白SET    
    public WideChar200 StepTrackTextID;      //子任務追蹤文字編號

    public TMissionHint[] NpcAy;     //npc資料 Size = c_MaxMissionHint
};

/*
 * Version data parsed from the downloaded file: a UInt64 version and an open flag for each content
 * group, plus a CheckVer int. TUpdateSet2 holds four package name strings.
 */
using System;

/// <summary>
/// 讀下載檔回來的檔案解析
/// </summary>
public struct TUpdataVer
{
    // 基本檔
    public UInt64 BasicVer;
    public bool BasicIsOpen;
    public UInt64 SodierVer;
    public bool SodierIsOpen;
    public UInt64 AnimVer;
    public bool AnimIsOpen;
    public UInt64 RoomVer;
    public bool RoomIsOpen;
    public UInt64 MusicVer;
    /// <summary>
    /// BasicSodierIsOpen and BasicSodierVer sit between MusicVer and MusicIsOpen, so the fields are
    /// not strictly in Ver/IsOpen pairs.
    /// </summary>
    public bool BasicSodierIsOpen;
    public UInt64 BasicSodierVer;
    public bool MusicIsOpen;
    public UInt64 VideoVer;
    public bool VideoIsOpen;
    public UInt64 FinalVer;
    public bool FinalIsOpen;
   
    // 檢查MD5
    public Int32 CheckVer;
}

public struct TUpdateSet2
{
    public string SoldierPkg;
    public string AnimPkg;
    public string RoomPkg; 
    public string MoviePkg;
}

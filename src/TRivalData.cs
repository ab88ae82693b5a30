using System;
using System.Runtime.InteropServices;

/// <summary>
/// Strings in a Pack=4 struct are references, so the layout attribute does not make this a
/// fixed-size record.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TRivalData
{
    public UInt32 Rank;		        //排名
    public UInt16 LV;		        //玩家等級
    public UInt32 MainID;			//玩家ID(在此是代表玩家帳號使用)
    public String Name;		        //玩家名字
    public TFMonsterData MData;     //Size = 1:本身使用的怪物
    public byte ServerID;			//玩家所屬伺服器編號
    public TPVPCombo Combo;	        //小/中/大COMBO
    public String GuildName;        //公會名稱
}

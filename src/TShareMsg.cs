/*
 * Fixed-layout message structs that pair a friend's identity with one monster or a five-monster
 * team, plus a raw team ID list.
 */
using System;
using System.Runtime.InteropServices;

#region (結構) 通訊字串
#pragma warning disable 414
public struct TFriendPVPTeamInfoData
{
    public TFightFriendData Friend;
    [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.Struct, SizeConst = 5)]
    public TFMonsterData[] FMonsterAy;

    public TFriendPVPTeamInfoData(bool iValue)
    {
        Friend = default;
        // Five default monsters whose own EDataAy arrays are still null.
        FMonsterAy = new TFMonsterData[5];
    }
}

public struct TFMonsterInfoData
{
    public TFightFriendData Friend;
    public TFMonsterData FMonster;

    public TFMonsterInfoData(bool iValue)
    {
        Friend = default;
        FMonster = default;
    }
}

public struct TFightFriendData
{
    public uint ManID;
    public WideChar16 Name;
    public ushort LV;

    public TFightFriendData(uint iManID, string iName, ushort iLv)
    {
        ManID = iManID;
        // A null iName throws NullReferenceException here.
        Name.Text = iName.ToCharArray();
        LV = iLv;
    }
}

public struct TTeamDataType2
{
    [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I2, SizeConst = 20)]
    public ushort[] DataAy;

    public TTeamDataType2(ushort[] iDataAy)
    {
        // Copies the input so later changes by the caller don't leak in; the length follows the
        // input, not the marshalled size of 20.
        DataAy = new ushort[iDataAy.Length];
        Array.Copy(iDataAy, DataAy, iDataAy.Length);
    }
}

#pragma warning restore 414

#endregion (結構) 通訊字串

using System.Runtime.InteropServices;

/// <summary>
/// One row per main-hall level; the level byte caps the row count at 256.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct TGuildUpgradeData
{
    //公會主殿等級
    public byte LV;
    //副會長人數
    public byte MaxViceCaptain;
    //人數上限
    public byte MaxPeopleNumber;
    //活動需求點數
    public int Active;
    //距離上一級需求糧食
    public int Granary;
    //建築活動需求點數
    public int BuildUpgradeActive;
    //建築距離上一級需求糧食
    public int BuildUpgradeGranary;
    //公會倉庫武器最大值
    public int WeaponGranary;
    //公會倉庫兵糧最大值
    public int MilitaryGranary;
    //公會倉庫醫療最大值
    public int PharmacyGranary;
    //公會倉庫米酒最大值
    public int WineGranary;
    //公會倉庫武器
    public int Atk;
    //公會倉庫兵糧
    public int Recovery;
    //公會倉庫醫療
    public int Hp;
    //公會倉庫米酒
    public int Energy;
};

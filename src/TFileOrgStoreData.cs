/// <summary>
/// Guild store entry: id, price kind and value, requirement and item arrays, guild level limit,
/// commodity display fields and a purchase count limit.
/// </summary>
public struct TFileOrgStoreData
{
    public int ID;
    public byte Kind;
    public int Value;
    public TFileOrgNeed[] NeedAy;//Size = c_MaxFileGiftPic
    public TFileOrgStoreItem[] ItemAy;
    public byte GuildLvLimit;

    public byte CommodityKind;
    public int CommodityTextID;
    public string CommodityIcon;
    public int CommodityNameID;

    public byte BuyCountLimitID;
    public byte BuyCountLimit;
}

/// <summary>
/// One store item: an int Value alongside the TFileBaseGift it describes.
/// </summary>
public struct TFileOrgStoreItem
{
    public int Value;
    public TFileBaseGift Gift;
}

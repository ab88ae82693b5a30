/// <summary>
/// One diamond pack of the jewel store: how many diamonds it gives, its price text and its name.
/// </summary>
public struct TJewelData
{
	public int Count;
	public string Price;
	public string Name;

	// iProductID and iKind (the pack number) are not kept: a pack is found by its place in the table
	// (place = pack number - 1) and its store product by CSystem.productIdentifier at the same place.
	public TJewelData(string iProductID, int iCount, string iPrice, string iName, byte iKind)
	{
		Count = iCount;
		Price = iPrice;
		Name = iName;
	}
}

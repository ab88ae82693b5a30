/// <summary>
/// An equipment item as it goes into a fight: its table id, refine level and mark bits.
/// </summary>
public struct TPushFightEquip
{
	public int ID;
	public byte AddLv;
	public byte Mark;
}

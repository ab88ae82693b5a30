/// <summary>
/// Bits of an equipment item's Mark.
/// </summary>
public enum EitemMark
{
	Equipped,
	Lock,
}

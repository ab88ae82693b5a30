/// <summary>
/// What the tool list sorts its equipment by: the stat each adds (attack for weapons, HP for armour, regen for
/// items).
/// </summary>
public enum eSortTool
{
	Attack,
	HitPoint,
	Regen,
}

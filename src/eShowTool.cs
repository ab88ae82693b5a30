/// <summary>
/// The equipment the tool list shows: all, or only one kind (the table's Kind is the value less one).
/// </summary>
public enum eShowTool
{
	All,
	Weapon,
	Armor,
	Props,
	SubWeapon,
}

using UnityEngine;

/// <summary>
/// The soldier (tactics) menu. mObj is the menu's screen object: the screens it opens go back to it by sending
/// it their return method (e.g. "SoldierListToSoldierMenu").
/// </summary>
public class TSoldierMenuManager
{
	public static TSoldierMenuManager Self;
	public GameObject mObj;
}

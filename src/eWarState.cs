/// <summary>
/// The stage list the main war screen shows (MMainWarUI.mNowState), picked in the battle-kind menu.
/// </summary>
public enum eWarState
{
	Normal,
	Specil,
	YY,
	EliteNormal,
}

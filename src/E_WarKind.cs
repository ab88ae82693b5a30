/// <summary>
/// Kind of the war being played (TFileWar.sNowWarKind).
/// </summary>
public enum E_WarKind
{
	Normal,
}

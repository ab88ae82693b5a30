/// <summary>
/// Area kind of a war row (TFileWarDataC.WKD).
/// </summary>
public enum E_WarKindID
{
	WK_Normal = 1,
	WK_Event = 7,
}

/// <summary>
/// How the loading picture closes: at once, turning, or shrinking.
/// </summary>
public enum eLoadAnimState
{
	None,
	Rot,
	Small,
}

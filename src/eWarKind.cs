/// <summary>
/// Which war the friend help picks a helper for: a normal stage (the second-war screen), a YY war stage
/// (helpers from the stage's table, bought with money or gems) or a Lubu war district (the city screen).
/// </summary>
public enum eWarKind
{
	Other,
	YY,
	Lubu,
}

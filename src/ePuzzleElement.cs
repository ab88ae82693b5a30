/// <summary>
/// The five elements (a monster's EME, a weapon's Status), in the order MPVPTeamBuild shows their attack.
/// </summary>
public enum ePuzzleElement
{
	None,
	Green,
	Red,
	Blue,
	Black,
	Light,
}

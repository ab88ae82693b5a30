/// <summary>
/// The lobby's maps (MLobbyMap.sNowMapState).
/// </summary>
public enum eMap
{
	Normal,
	Boss,
	GuildBoss,
	Guild,
	Castle,
	Kacha,
}

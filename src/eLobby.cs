/// <summary>
/// What the lobby is showing (TMainUIManger.sLobbyState): the plain lobby, the welcome page or the
/// cross-server PVP screen.
/// </summary>
public enum eLobby
{
	None,
	Welcome,
	PVP,
}

/// <summary>
/// Names of TMainUIManger.sLobbyState's values as MNpcManager compares them: NORMAL is the plain lobby.
/// </summary>
public static class eLobbyState
{
	public const eLobby NORMAL = eLobby.None;
}

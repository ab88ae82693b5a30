using System.Collections.Generic;

/// <summary>
/// The other players in the lobby as the server reports them; MNpcManager builds their roles from it.
/// </summary>
public static class GPlayersData
{
	public static List<TPlayerData> mPlayerAy = new List<TPlayerData>();
}

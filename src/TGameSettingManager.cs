/// <summary>
/// The player's game settings: whether the lobby shows the player's team members (bShowTeamMember) and the
/// other players (bViewOtherPlayer). Both are on until the settings screen turns them off.
/// </summary>
public class TGameSettingManager
{
	public struct TSettingData
	{
		public bool bShowTeamMember;
		public bool bViewOtherPlayer;
	}

	public static TGameSettingManager Self = new TGameSettingManager();

	private TSettingData mSettings = new TSettingData { bShowTeamMember = true, bViewOtherPlayer = true };

	public TSettingData GetSettings()
	{
		return mSettings;
	}
}

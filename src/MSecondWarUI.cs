/// <summary>
/// The friend help's side of the stage picked on the main war screen: which stage's last clear it shows, and the
/// way back to the stage list.
/// </summary>
public class MSecondWarUI : MBaseUI
{
	/// <summary>
	/// The stage picked (TFileWar.sNowWarID) when it is the player's next stage (NFID), the one whose last clear the
	/// server sends (GetPlayerData PassStage); 0 for any other stage, whose last clear is not known.
	/// </summary>
	public int StageIndex
	{
		get { return TFileWar.sNowWarID == GManData.mPlayer.NFID ? TFileWar.sNowWarID : 0; }
	}

	/// <summary>
	/// Back from the friend help: the stage list it was opened from.
	/// </summary>
	public void FreindHelpToSecondWar()
	{
		gameObject.SetActive(false);
		TMainWarUIManager.Self.mUI.Show();
	}
}

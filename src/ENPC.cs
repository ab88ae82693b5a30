/// <summary>
/// Push-map stages that the store sends the player to (GManData.mPlayer.NPID holds a TFilePushWar ID).
/// </summary>
public enum ENPC
{
	// Buying the PVP reset (store kind 6) starts the castle line again at its first stage, as TFileWar does
	// when NPID is 0.
	UnLockPVPChallengeNumNPC = 40001,
}

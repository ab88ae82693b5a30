/// <summary>
/// Outcome of a cross-server PVP fight as the history shows it: IWin/IFailure for fights the player
/// started, RivalFailure/RivalWin for fights a rival started against the player.
/// </summary>
public enum ePVPResult
{
	IWin,
	IFailure,
	RivalFailure,
	RivalWin,
}

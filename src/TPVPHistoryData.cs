/// <summary>
/// One line of the cross-server PVP history: who won, the rival's name and when it happened.
/// </summary>
public struct TPVPHistoryData
{
	public ePVPResult Result;
	public string RivalName;
	public TDateTime HisDateTime;
}

using System.Collections.Generic;

/// <summary>
/// The ally select screen of the siege stages: the allies offered (sPVPShowData, each with its five monsters)
/// and the one chosen for the battle (sFriendSelectedIdx, -1 for none). The PVP team screen shows the chosen
/// ally beside the attack team.
/// </summary>
public class MFriendSelect : MBaseUI
{
	public static int sFriendSelectedIdx = -1;
	public static List<TFriendPVPTeamInfoData> sPVPShowData = new List<TFriendPVPTeamInfoData>();

	/// <summary>
	/// Back from the PVP team screen: this screen is shown again.
	/// </summary>
	public void PVPTeamBuildToFriendSelect()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
	}
}

/// <summary>
/// Placeholder until the friend-help screen merges: that screen (this manager and the first commit's MFriendHelpUI)
/// is another helper's, written in parallel. It holds only what the war screens handing over to it call, so that
/// they compile; Self stays null, so they stop before the hand-over. At the merge this file gives way to that
/// helper's TFriendHelpManager.cs, which brings MFriendHelpUI.cs into the build.
/// </summary>
public class TFriendHelpManager
{
	public static TFriendHelpManager Self;
	public MFriendHelpUI mUI;
}

/// <summary>
/// Placeholder of the first commit's MFriendHelpUI (MFriendHelpUI.cs, not in the build yet); see above.
/// </summary>
public class MFriendHelpUI : MBaseUI
{
	public void SetLubuHelp() { }
	public void SetYYHelp(TYYWarHelpDataC[] iHelpAy, int iMoney) { }
}

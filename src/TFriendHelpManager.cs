/// <summary>
/// The friend-helper screen, which opens the war confirm and which the war confirm's back button returns to.
/// Only what the war confirm calls; the friend-helper screen's issue writes the manager with its MFriendHelpUI.
/// </summary>
public class TFriendHelpManager
{
	public static TFriendHelpManager Self;
	public MBaseUI mUI;
}

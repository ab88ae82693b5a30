/// <summary>
/// The guild main screen over the guild map.
/// </summary>
public class MGuildMainUI : MBaseUI
{
	/// <summary>
	/// The guild map is entered: the guild main screen is shown.
	/// </summary>
	public void ShowGuildMainUI()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
	}
}

using System.Collections;

/// <summary>
/// The guild main screen over the guild map. BuildBtn opens the guild building menu once the guild's data have
/// come from the server; the top bar's back button leaves for the normal map.
/// </summary>
public class MGuildMainUI : MBaseUI
{
	public void Init()
	{
		SetBtn("BuildBtn", "BuildBtnEvent");
	}

	/// <summary>
	/// The guild map is entered: the guild main screen is shown.
	/// </summary>
	public void ShowGuildMainUI()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToNormalMap", TMainUIManger.Self.mUI.gameObject, (string)GManData.GuildData.Name);
	}

	private void BuildBtnEvent()
	{
		MGameSys.DoStartCoroutine(ToGuildBuildMenu());
	}

	private IEnumerator ToGuildBuildMenu()
	{
		yield return MGameSys.DoStartCoroutine(TGuildBuildMenuManager.Init());
		GMsgGuild.Send_GuildData_Msg();
		while (GMsgGuild.sWaitGuildData)
			yield return null;
		UnShow();
		TGuildBuildMenuManager.Self.mUI.ToGuildBuildMenu();
	}
}

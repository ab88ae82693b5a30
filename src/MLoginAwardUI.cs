using UnityEngine;

/// <summary>
/// The daily login award: which day of logging in in a row the award is for (GManData.mLogitAward). OK closes
/// it, and the welcome page ends the login.
/// </summary>
public class MLoginAwardUI : MBaseUI
{
	// "Login award, day ".
	private const int cDayTextID = 200210;

	public void Init()
	{
		SetBtn("OkBtn", "OkBtnEvent");
	}

	public override void ShowFinish()
	{
		GetComponent<TextMesh>("Word").text = TUITextManager.Self.GetUIText(cDayTextID) + GManData.mLogitAward;
	}

	private void OkBtnEvent()
	{
		UnShow();
		MGameSys.DoStartCoroutine(TWelcomeManager.Self.mUI.FreeLoginAwardUI());
	}
}

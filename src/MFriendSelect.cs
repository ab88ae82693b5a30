using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ally select screen of the siege stages: the allies offered (sPVPShowData, each with its five monsters), a row
/// each (List/Ally_n: name and level), and NoAllyBtn; the one chosen for the battle (sFriendSelectedIdx, -1 for
/// none) opens the PVP team screen in siege mode, which shows the chosen ally beside the attack team. Back returns
/// to the PVP screen.
/// </summary>
public class MFriendSelect : MBaseUI
{
	private const int cTitleTextID = 10172;
	// The rows of the list: the allies the server offers at most.
	private const int cMaxAlly = 5;

	public static int sFriendSelectedIdx = -1;
	public static List<TFriendPVPTeamInfoData> sPVPShowData = new List<TFriendPVPTeamInfoData>();

	public void Init()
	{
		SetBtn("NoAllyBtn", "AllyEvent").gameObject.AddComponent<MItem>().mIdx = -1;
		for (int i = 0; i < cMaxAlly; i++)
			SetBtn("List/Ally_" + i, "AllyEvent").gameObject.AddComponent<MItem>().mIdx = i;
	}

	public override void ShowFinish()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.mUI.SwitchAllBtn(false);
		TMainUIManger.Self.BackBtn("FriendSelectToPVP", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	/// <summary>
	/// The PVP screen's fight: the allies of sPVPShowData listed in place of the PVP screen.
	/// </summary>
	public void PVPToFriendSelect()
	{
		TPVPManager.Self.mUI.UnShow();
		for (int i = 0; i < cMaxAlly; i++)
		{
			FindChild("List/Ally_" + i).gameObject.SetActive(i < sPVPShowData.Count);
			if (i >= sPVPShowData.Count)
				continue;
			GetComponent<TextMesh>("List/Ally_" + i + "/Word_Name").text = sPVPShowData[i].Friend.Name;
			GetComponent<TextMesh>("List/Ally_" + i + "/Word_LV").text = sPVPShowData[i].Friend.LV.ToString();
		}
		Show();
	}

	private void AllyEvent(GameObject iObj)
	{
		sFriendSelectedIdx = iObj.GetComponent<MItem>().mIdx;
		UnShow();
		TPVPTeamBuildManager.Self.mUI.FriendSelectToPVPTeamBuild();
	}

	/// <summary>
	/// Back to the PVP screen: no siege chosen.
	/// </summary>
	private void FriendSelectToPVP()
	{
		UnShow();
		MMapChanSys.Self.mMode = ePuzzleMode.Normal;
		TMainUIManger.Self.mUI.RetrunBack(null, null);
		TPVPManager.Self.mUI.Show();
	}

	/// <summary>
	/// Back from the PVP team screen: this screen is shown again.
	/// </summary>
	public void PVPTeamBuildToFriendSelect()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
	}
}

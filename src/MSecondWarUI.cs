using System.Collections;
using UnityEngine;

/// <summary>
/// The second war (stage) screen, as far as the friend help comes from and goes back to it: the player's next
/// stage (NFID) under its main war's name, and the fight button that opens the friend help for that stage.
/// </summary>
public class MSecondWarUI : MBaseUI
{
	// The stage the friend help is for (its war id), whose last clear the friend help shows; 0 while none is.
	public int StageIndex;

	private TextMesh mStageName;

	public void Init()
	{
		mStageName = GetComponent<TextMesh>("FightBtn/Word");
		TDynamicTextManager.Self.AddFont(mStageName);
		SetBtn("FightBtn", "FightBtnEvent");
	}

	/// <summary>
	/// The screen, opened by the main war menu.
	/// </summary>
	public void MainWarToSecondWar()
	{
		ShowStage();
	}

	public void FreindHelpToSecondWar()
	{
		ShowStage();
	}

	private void ShowStage()
	{
		TFileWarDataC aWar = TFileWar.Self.FindWar(GManData.mPlayer.NFID);
		mStageName.text = TUITextManager.Self.GetUIText(aWar.SWNID);
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("SecondWarToLobby", gameObject, TUITextManager.Self.GetUIText(aWar.MWNID));
	}

	private void SecondWarToLobby()
	{
		TMainUIManger.Self.mUI.ToLobby();
	}

	private void FightBtnEvent()
	{
		StageIndex = GManData.mPlayer.NFID;
		TFileWar.sNowWarID = StageIndex;
		MGameSys.DoStartCoroutine(OpenFriendHelp());
	}

	private IEnumerator OpenFriendHelp()
	{
		TConnectManager.Self.Open(true, 1);
		yield return MGameSys.DoStartCoroutine(TFriendHelpManager.Init());
		TConnectManager.Self.Close();
		TFriendHelpManager.Self.mUI.SetFriendHelp();
		TFriendHelpManager.Self.mUI.gameObject.SetActive(true);
		UnShow();
		TMainUIManger.Self.mUI.RetrunBack(TFriendHelpManager.Self.mUI.gameObject, "SecondWarToFriendHelp");
	}
}

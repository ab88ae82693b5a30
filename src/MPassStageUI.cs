using System.Collections;
using UnityEngine;

/// <summary>
/// The last clears of the player's next stage (GManData.mPassStagePlayerData, the latest first): per team the
/// player's name, its rank (order of the clear), fight power and rating, the leader's element and the soldiers.
/// Its back button returns to the friend help.
/// </summary>
public class MPassStageUI : MBaseUI
{
	// Team rows ("Player0".."Player2") and soldiers of a row ("Soldier0".."Soldier4").
	const int cTeamMax = 3, cSoldierMax = 5;
	// Text: the title, the same as the friend help's last-clear panel.
	const int cTitleTextID = 201048;

	private TPassSatgePlayerData[] mPlayerAy;

	public void Init()
	{
		mPlayerAy = new TPassSatgePlayerData[cTeamMax];
		for (int i = 0; i < cTeamMax; i++)
		{
			string aPath = "Player" + i + "/";
			mPlayerAy[i].Player = FindChild("Player" + i).gameObject;
			mPlayerAy[i].Name = GetComponent<TextMesh>(aPath + "Name");
			mPlayerAy[i].Rank = GetComponent<TextMesh>(aPath + "Rank");
			mPlayerAy[i].FightPower = GetComponent<TextMesh>(aPath + "FightPower");
			mPlayerAy[i].Evaluate = GetComponent<TextMesh>(aPath + "Evaluate");
			mPlayerAy[i].Element = GetComponent<UIFilledSprite>(aPath + "Element");
			TDynamicTextManager.Self.AddFont(mPlayerAy[i].Name);
			mPlayerAy[i].SoldierAy = new GameObject[cSoldierMax];
			for (int j = 0; j < cSoldierMax; j++)
				mPlayerAy[i].SoldierAy[j] = FindChild(aPath + "Soldier" + j).gameObject;
		}
	}

	public void FriendHelpToPassStage()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("PassStageToFriendHelp", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
		MGameSys.DoStartCoroutine(SetContent());
	}

	private IEnumerator SetContent()
	{
		TMissonTeamData[] aTeamAy = GManData.mPassStagePlayerData.TeamDataAy;
		for (int i = 0; i < cTeamMax; i++)
		{
			bool aShow = aTeamAy != null && i < aTeamAy.Length && aTeamAy[i].FightPower != 0;
			mPlayerAy[i].Player.SetActive(aShow);
			if (!aShow) continue;
			TMissonTeamData aTeam = aTeamAy[i];
			mPlayerAy[i].Name.text = aTeam.PlayerName.ToHtmlColor("#FFFF00");
			mPlayerAy[i].Rank.text = (i + 1).ToString();
			mPlayerAy[i].FightPower.text = aTeam.FightPower.ToString();
			mPlayerAy[i].Evaluate.text = CSystem.sPVPEvaluateAy[GetRating(aTeam.FightPower)];
			mPlayerAy[i].Element.spriteName = CSystem.mMarkEMEAy[TFileMonster.Self.mMonster.FindData(aTeam.MDataAy[0].ID).EME];
			for (int j = 0; j < cSoldierMax; j++)
			{
				TMMonsterData aData = j < aTeam.MDataAy.Length ? aTeam.MDataAy[j] : new TMMonsterData();
				yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mPlayerAy[i].SoldierAy[j], aData.ID, true, true,
					aData.LV, aData.ID == 0 ? (ushort)0 : aData.EquipAy[0].ID, aData.Equip2nd.ID, aData.FWP, aData.EMK, aData.Mark, (byte)0,
					aData.AtkBonus + aData.HpBonus + aData.RhpBonus));
			}
		}
	}

	// The rating of a fight power: the number of CSystem.sFightPVPRangeAy thresholds it reaches.
	static int GetRating(int iFightPower)
	{
		int aRating = 0;
		while (aRating < CSystem.sFightPVPRangeAy.Length && iFightPower >= CSystem.sFightPVPRangeAy[aRating]) aRating++;
		return aRating;
	}

	private void PassStageToFriendHelp()
	{
		UnShow();
		TFriendHelpManager.Self.mUI.gameObject.SetActive(true);
		TMainUIManger.Self.mUI.RetrunBack(TFriendHelpManager.Self.mUI.gameObject, "SecondWarToFriendHelp");
	}
}

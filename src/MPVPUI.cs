using UnityEngine;

/// <summary>
/// The PVP screen: the challenges left today (Word_Challenge, with the cool-down as the server tells them each time
/// the screen is shown) and FightBtn, which starts the castle line's next
/// fight (NPID, with the PVP team) when a challenge is left and the cool-down is over, and otherwise offers to
/// buy 5 challenges (store kind 10) or the end of the cool-down (kind 5). ResetBtn buys the castle line's
/// restart (kind 6). AskConsumptionBtn turns the confirm before a purchase on or off (its Check shows it is on);
/// with it off a purchase is made at once and the fight goes on when the store answers. The fight goes through the
/// ally select (the allies the server offers) to the team screen in siege mode. CrossServerBtn opens the
/// cross-server PVP (its own Back returns to the lobby). Back leaves the castle map a reset brought for the map before it.
/// </summary>
public class MPVPUI : MBaseUI
{
	private const int cTitleTextID = 10181;

	public bool mAskConsumptionOn = true;

	private TextMesh mChallengeText;
	private GameObject mAskConsumptionCheck;

	public void Init()
	{
		mChallengeText = GetComponent<TextMesh>("Word_Challenge");
		mAskConsumptionCheck = FindChild("AskConsumptionBtn/Check").gameObject;
		SetBtn("FightBtn", "FightToGame");
		SetBtn("ResetBtn", "ResetBtnEvent");
		SetBtn("AskConsumptionBtn", "AskConsumptionEvent");
		SetBtn("CrossServerBtn", "CrossServerEvent");
		SetChallengeNum();
	}

	public override void ShowFinish()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("PVPToMain", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
		GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerDataKind.PVPChallenge);
	}

	public void SetChallengeNum()
	{
		mChallengeText.text = TPVPTime.GetChallengeNum().ToString();
	}

	public void FightToGame()
	{
		if (TPVPTime.GetChallengeNum() <= 0)
		{
			Buy(10, GManData.GetBuyPVPChallengeNumDia());
		}
		else if (TPVPTime.mCDSecond > 0)
		{
			Buy(5, GManData.GetPVPCDNeedDiamond());
		}
		else
		{
			GManData.mPVPKind = 0;
			GMsgPVP.Send_SiegeAlly_Msg();
		}
	}

	private void CrossServerEvent()
	{
		UnShow();
		TMainUIManger.Self.mUI.RetrunBack(null, null);
		GMsgPVP.Send_CrossServerPVP_Msg(1, 0, false, 0);
	}

	private void ResetBtnEvent()
	{
		Buy(6, GManData.PVPResetNeedDimond());
	}

	// Asks first (the price in diamonds) when mAskConsumptionOn, then sends the store purchase.
	private void Buy(byte iKind, int iPrice)
	{
		TOnEvent aSend = () => GMsgStore.Send_StoreBuy_Msg(iKind, iPrice);
		if (mAskConsumptionOn)
			MInfoBox.Self.ShowBox(string.Empty, iPrice + TUITextManager.Self.GetUIText(200208), TUITextManager.Self.GetUIText(100001), aSend);
		else
			aSend();
	}

	private void AskConsumptionEvent()
	{
		mAskConsumptionOn = !mAskConsumptionOn;
		mAskConsumptionCheck.SetActive(mAskConsumptionOn);
	}

	private void PVPToMain()
	{
		UnShow();
		TMainUIManger.Self.mUI.RetrunBack(TMainUIManger.Self.mUI.gameObject, "ToGame");
		if (MLobbyMap.sNowMapState == eMap.Castle)
			MGameSys.DoStartCoroutine(MLobbyMap.Self.ChangeMap(MLobbyMap.sLastMapState));
	}
}

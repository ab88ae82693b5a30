/*
 * Drives the cross-server PVP lobby screen. Init must run first: it finds the scene children,
 * clones the five history rows and five rival rows, and creates the hidden leader model. After
 * that, ToCrossServerPVP or ShowUI fills the screen and shows it. Rival, rule and history data sit
 * in static fields, so they can be stored before the screen exists. AddHistoryDataList and
 * SetRivalInfo then push that data into the rows. Clicks on rivals, the cooldown button, the buy
 * button and history rows send PVP or store messages, optionally after a diamond confirmation box.
 * While the leader model is active, the back, cooldown, buy, fight and history handlers return
 * early.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MCrossServerPVPUI : MBaseUI
{
	#region Define
	/// <summary>
	/// Shows the countdown to 21:30 of the server day, refreshed every frame by Update.
	/// </summary>
	private UILabel mActFinishTime;
	
	//todayAward
	private TextMesh mAwardDiamond;
	private TextMesh mAwardSoulStone_1;
	private TextMesh mAwardSoulStone_2;
	private TextMesh mAwardMoney;
	//// My PVP Info
	private TextMesh mMyName;
	private TextMesh mMyRank;
	private TextMesh mMyConsecutiveVictory;
	private TextMesh mChallengeText;
	public TextMesh	mChallengeCDTime;
	// History
	private GameObject[] mHistoryObjAy;
	private TextMesh[] mHistoryTextAy;
	private string[] mHistoryNameAy;
	private MItem[] mHistoryMItemAy;
	private UIButtonMessage[] mLookHistoryEventAy;
	/// <summary>
	/// Shared by every instance and kept across Init calls. AddHistoryDataList caps it at
	/// mMaxRecordCount entries by dropping the oldest.
	/// </summary>
	public static List<TPVPHistoryData> mHistoryDataList;
	/// <summary>
	/// Ring index of the oldest shown history entry.
	/// </summary>
	private int mHistoryMsgStart;
	/// <summary>
	/// Ring index of the most recently written slot. It starts at -1 so the first entry lands in
	/// slot 0.
	/// </summary>
	private int mHistoryMsgEnd;
	/// <summary>
	/// How many entries of mHistoryDataList have already been written into the ring.
	/// SetHistoryContent only renders entries from this index on.
	/// </summary>
	public static int	preHistoryListCount;
	//// Player Choosr
	private int mMaxRivalCount;
	/// <summary>
	/// Sized by mMaxRecordCount while the rival loops use mMaxRivalCount. Both are 5 here, so every
	/// rival row has a data entry.
	/// </summary>
	public static TRivalData[] mRivalDataAy;
	private GameObject[] mRivalObjAy;
	private TextMesh[] mRivalNameAy;
	private TextMesh[] mRivalRankAy;
	private TextMesh[] mRivalLVAy;
	private TextMesh[] mRivalVectoryAy;
	private TextMesh[] mRivalGuildNameAy;
	
	private MItem[] mRivalMItemAy;
	private GameObject mLeaderPic;
	private GameObject[] mRivalPicAy;
	
	// Challenge
	public UIEventListener mCDEvent;
	public UIEventListener mBuyChanllegeEvent;
	
	private SangoAvatar mLeaderModel;
	
	/// <summary>
	/// Selects the rule text in GetRuleContent.
	/// </summary>
	public static byte mRule;
	private TextMesh mRuleText;
	/// <summary>
	/// Stays the default DateTime (year 1) until ShowUI sets it, which keeps Update from drawing a
	/// countdown before then.
	/// </summary>
	private DateTime mActDateTime;
	private UIDraggablePanel mDragPanel;
	/// <summary>
	/// When false, the cooldown and buy buttons spend diamonds without showing the confirmation
	/// box.
	/// </summary>
	public bool mAskConsumptionOn;
	private TextMesh mAskConsumptionText;
	/// <summary>
	/// Index of the rival chosen for the next fight, or -1 when none is chosen. FightToGame does
	/// nothing while it is -1.
	/// </summary>
	private int mRivalIndex;
	private TextMesh mWinningsText;
	/// <summary>
	/// Sizes the history ring, the history list cap and the rival data array.
	/// </summary>
	public static int mMaxRecordCount = 5;
	
	/// <summary>
	/// Anti 2x
	/// </summary>
	private bool mIsFight;
	#endregion
	#region MonoMehod
	
	public void Init()
	{
		//Anti 2x
		mIsFight = false;
		this.mMaxRivalCount = 5;
		// The static lists are created only when missing, so data stored before this screen was
		// built survives.
		if(mHistoryDataList == null)
		{
			mHistoryDataList = new List<TPVPHistoryData>();	
		}
		mHistoryMsgStart = 0;
		mHistoryMsgEnd = -1;
		// Resets the render count so the next SetHistoryContent writes all stored records into the
		// fresh slots.
		preHistoryListCount = 0;
		
		if(mRivalDataAy == null)
		{
			mRivalDataAy = new TRivalData[mMaxRecordCount];
		}
		
		// Build Two Title Obj
		mActFinishTime = GetComponent<UILabel>("MainUi_Title/Word_Time");
		GetComponent<UILabel>("MainUi_Title/Word_End").text = TUITextManager.Self.GetUIText(200563);
		GetComponent<UILabel>("MainUi_Title/Word_Title").text 
			= TUITextManager.Self.GetUIText(200731);
		
		// Must be found before BuildRivalObj, which parents the cloned rival rows to this panel.
		mDragPanel = GetComponent<UIDraggablePanel>("PlayerChoose");
		
		// Set BoxCollider
		BoxCollider	aNewBoxCollider = AddComponent<BoxCollider>();
		// Large collider over the whole screen, placed on this object itself.
		aNewBoxCollider.size = new Vector3(650, 1000, 1);
		
		// Build Back Btn
		UIEventListener aBackEvent = AddComponent<UIEventListener>("MainUi_Title/BackBtn");
		aBackEvent.onClick = BackBtnEvent;
		aBackEvent.GetComponent<BoxCollider>().size = new	Vector3(110, 70, 1);
		aBackEvent.
			GetComponent<UILabel>("Word").text = TUITextManager.Self.GetUIText(5);
		
		// Build Askconsumption Btn
		UIEventListener	aAskConsumptionEvent
			= AddComponent<UIEventListener>("MainUi_Title/OnOffBtn");
		aAskConsumptionEvent.onClick = ChangeDiamondConsumptionStatus;
		TextMesh aTextMesh = aAskConsumptionEvent.
			GetComponent<TextMesh>("Word");
		TDynamicTextManager.Self.AddFont(aTextMesh);
		aTextMesh.text = TUITextManager.
			Self.GetUIText(200741);
		// Confirmation boxes are on by default, and the label starts on the matching text.
		mAskConsumptionOn = true;
		mAskConsumptionText = aAskConsumptionEvent.
			GetComponent<TextMesh>("Word_2");
		TDynamicTextManager.Self.AddFont(mAskConsumptionText);
		mAskConsumptionText.text = TUITextManager.
			Self.GetUIText(200738);
		// Caculate Award Obj
		aTextMesh = GetComponent<TextMesh>("Info/Bg/Word_RankAward");
		TDynamicTextManager.Self.AddFont(aTextMesh);
		aTextMesh.text = TUITextManager.
			Self.GetUIText(200159).ToHtmlColor("#FFFF99");
		
		mRuleText = GetComponent<TextMesh>("Info/Word_Rule");
		TDynamicTextManager.Self.AddFont(mRuleText);
		mRuleText.gameObject.LocalPostion(new Vector3(66.9079f, 44.74716f, 0));
		mRuleText.anchor = TextAnchor.MiddleLeft;
		
		GetComponent<TextMesh>("Info/Word_Rule_2").gameObject.SetActive(false);
		
		mAwardDiamond = GetComponent<TextMesh>("Info/Word_Treasure_Num");
		TDynamicTextManager.Self.AddFont(mAwardDiamond);
		mAwardDiamond.text = "";
		
		mAwardSoulStone_1 = GetComponent<TextMesh>("Info/Word_SoulStone1_Num");
		TDynamicTextManager.Self.AddFont(mAwardSoulStone_1);
		mAwardSoulStone_1.text = "";
		
		mAwardSoulStone_2 = GetComponent<TextMesh>("Info/Word_SoulStone2_Num");
		TDynamicTextManager.Self.AddFont(mAwardSoulStone_2);
		mAwardSoulStone_2.text = "";
		
		mAwardMoney = GetComponent<TextMesh>("Info/Word_Coin_Num");
		TDynamicTextManager.Self.AddFont(mAwardMoney);
		mAwardMoney.text = "";
		
		aTextMesh = GetComponent<TextMesh>("Info/Word_Money");
		TDynamicTextManager.Self.AddFont(aTextMesh);
		aTextMesh.text = TUITextManager.Self.GetUIText(200752).ToHtmlColor("#FFFF99");
		
		mWinningsText = this.GetComponent<TextMesh>("Info/Word_Treasure_Num2");
		TDynamicTextManager.Self.AddFont(mWinningsText);
		mWinningsText.text = "";
		
		BuildMyPVPInfo();
		
		BuildHistoryObj();
		
		BuildRivalObj();
		// The leader model is kept inactive between fights. Its active state is what the click
		// handlers test to block input during the fight animation.
		mLeaderModel = new GameObject().AddComponent<SangoAvatar>();
		mLeaderModel.transform.parent = this.transform;
		mLeaderModel.transform.localPosition = new Vector3(0, -350, -400);
		mLeaderModel.transform.localScale = new Vector3(2, 2, 2);
		mLeaderModel.transform.localEulerAngles = new Vector3(0, 180, 0);
		mLeaderModel.gameObject.SetActive(false);
	}
	
	public void Free()
	{
		Destroy(this.gameObject);
	}
	
	void Update()
	{
		// The timer only runs while the screen is shown.
		if(this.gameObject.activeSelf == false)
		{
			return;
		}
		
		// Year 1 means ShowUI has not yet set the finish time.
		if(mActDateTime.Year == 1)
		{
			return;
		}
		
		// Example: with the server at 20:15:10, the span is 1:14:50. Its parts are rebuilt as a
		// DateTime only so the label can use the "HH:mm:ss" format, giving "01:14:50".
		TimeSpan	aCountdown = mActDateTime.Subtract(GManData.mSeverTime.DotNETDateTime);
		DateTime	aDateTime;
		// Once 21:30 has passed the span is negative, and the label stays at 00:00:00.
		if(aCountdown.TotalSeconds < 0)
		{
			aDateTime = new DateTime(mActDateTime.Year, mActDateTime.Month, mActDateTime.Day, 0, 0, 0);
		}
		else
		{
			aDateTime = new DateTime(mActDateTime.Year, mActDateTime.Month, mActDateTime.Day, aCountdown.Hours, aCountdown.Minutes, aCountdown.Seconds);
		}
		mActFinishTime.text = aDateTime.ToString("HH:mm:ss");
		
	}
	#endregion
	
	#region Method
	
	// Build Two Obj
	private void BuildMyPVPInfo()
	{
		// My info
		TextMesh	aRank = GetComponent<TextMesh>("Info/Bg/Word_Rank");
		TDynamicTextManager.Self.AddFont(aRank);
		aRank.text = TUITextManager.Self.
			GetUIText(200158).ToHtmlColor("#66FFFF");
		// Positions here and below are fixed local offsets inside the Info panel.
		aRank.gameObject.LocalPostion(new Vector3(60.65771f, -72.30608f, 0));
		
		mMyName = GetComponent<TextMesh>("Info/Word_PlayerName");
		TDynamicTextManager.Self.AddFont(mMyName);
		mMyName.text = GManData.mPlayer.Name;
		
		mMyRank = GetComponent<TextMesh>("Info/Word_Rank_Num");
		TDynamicTextManager.Self.AddFont(mMyRank);
		mMyRank.text = "";
		mMyRank.gameObject.LocalPostion(new Vector3(178.0931f, -90.07181f, 0));
		TextMesh	aWin = GetComponent<TextMesh>("Info/Word_Win");
		TDynamicTextManager.Self.AddFont(aWin);
		aWin.text = TUITextManager.Self.
			GetUIText(200740).ToHtmlColor("#66FFFF");
		aWin.gameObject.LocalPostion(new Vector3(178.1367f, -112.2946f, 0));
		
		mMyConsecutiveVictory = GetComponent<TextMesh>("Info/Word_Win_Num1");
		TDynamicTextManager.Self.AddFont(mMyConsecutiveVictory);
		
		// The three combo counts are shown as three lines of this one label. The second and third
		// number labels are hidden below.
		mMyConsecutiveVictory.gameObject.LocalPostion(new Vector3(178.1367f, -122.4103f, 0));
		mMyConsecutiveVictory.anchor = TextAnchor.UpperLeft;
		
		mMyConsecutiveVictory.text = "";
		
		// Close 2
		GetComponent<TextMesh>("Info/Word_Win_Num2").gameObject.
			SetActive(false);
		// Close 3
		GetComponent<TextMesh>("Info/Word_Win_Num3").gameObject.
			SetActive(false);
		
		// Challenge BtnInfo
		mCDEvent = AddComponent<UIEventListener>("Info/ChallengeBtn");
		// Only one of this button and the buy button is visible at a time. ChangeCDBtn switches
		// them on the remaining challenge count.
		mCDEvent.onClick = CDTimeEvent;
		mChallengeText = GetComponent<TextMesh>("Info/ChallengeBtn/Word");
		TDynamicTextManager.Self.AddFont(mChallengeText);
		GetComponent<TextMesh>("Info/ChallengeBtn/Word_Num").gameObject.SetActive(false);
		
		mChallengeCDTime = GetComponent<TextMesh>("Info/ChallengeBtn/Word_Time");
		TDynamicTextManager.Self.AddFont(mChallengeCDTime);
		
		// Buy challenge
		mBuyChanllegeEvent = AddComponent<UIEventListener>("Info/ChallengeBtn_2");
		mBuyChanllegeEvent.onClick = BuyChanllegeEvent;
		TextMesh	aTextMesh = GetComponent<TextMesh>("Info/ChallengeBtn_2/Word_1");
		aTextMesh.text = TUITextManager.Self.GetUIText(200453).ToHtmlColor("#66FFFF");
		TDynamicTextManager.Self.AddFont(aTextMesh);
		aTextMesh = GetComponent<TextMesh>("Info/ChallengeBtn_2/Word_2");
		aTextMesh.text = TUITextManager.Self.GetUIText(200454);
		aTextMesh.gameObject.LocalPostion(new Vector3(-43.99918f, -9.7659f, 0));
		TDynamicTextManager.Self.AddFont(aTextMesh);
		
		// Empty holder that SetPlayerPic fills with the leader portrait.
		mLeaderPic = new GameObject("Soldier");
		mLeaderPic.transform.parent = FindChild("Info");
		mLeaderPic.LocalScale(Vector3.one);
		mLeaderPic.LocalPostion(new Vector3(117.5539f, -124.2065f, 0));
	}
	
	/// <summary>
	/// Picks the first member of the active PVP team: PvPTeamIDX 1 uses PvPTeam2, 2 uses PvPTeam3,
	/// and any other value uses PvPTeam. That team entry is a 1-based index into ItemAy, hence the
	/// -1. The portrait is drawn only if the picture manager exists.
	/// </summary>
	IEnumerator SetPlayerPic()
	{
		TSaveItem	aLeader;
		int	aEItemIndex;
		if(GManData.mPlayer.PvPTeamIDX == 1)
		{
			aLeader = GManData.mPlayer.ItemAy[GManData.mPlayer.PvPTeam2[0]-1];
			aEItemIndex = GManData.mPlayer.PvPTeam2[0]-1;
		}
		else if(GManData.mPlayer.PvPTeamIDX == 2)
		{
			aLeader = GManData.mPlayer.ItemAy[GManData.mPlayer.PvPTeam3[0]-1];
			aEItemIndex = GManData.mPlayer.PvPTeam3[0]-1;
		}
		else
		{
			aLeader = GManData.mPlayer.ItemAy[GManData.mPlayer.PvPTeam[0]-1];
			aEItemIndex = GManData.mPlayer.PvPTeam[0]-1;
		}
		if(TSoldierPicManager.Self != null)
			yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.
				SetMonterPic(mLeaderPic, (int)aLeader.ID, true, true, aLeader.Lv, GManData.GetWeaponID(aEItemIndex),
					GManData.GetSubWeaponID(aEItemIndex), aLeader.FWP, aLeader.EMK, aLeader.Mark, aLeader.Mark2,
					aLeader.HpBonus+aLeader.AtkBonus+aLeader.RhpBonus));
	}
	
	public void SetMyPVPInfo()
	{
		// Rank 0 leaves the previous rank text unchanged, which is empty after Init.
		if(GManData.mPlayer.DSPVP.PVPOrder != 0)
		{
			mMyRank.text = GManData.mPlayer.DSPVP.PVPOrder.ToString();
		}
		
		// Writes the three combo counts, each followed by its own suffix text, one per line.
		mMyConsecutiveVictory.text = GManData.mPlayer.DSPVP.Combo[0].ToString()+TUITextManager.Self.GetUIText(200745)+"\n"+
			GManData.mPlayer.DSPVP.Combo[1].ToString()+TUITextManager.Self.GetUIText(200746)+"\n"+
				GManData.mPlayer.DSPVP.Combo[2].ToString()+
					TUITextManager.Self.GetUIText(200747)+"\n";
		
	}
	
	/// <summary>
	/// Looks up the award row for the player's current rank once per field and colours each amount.
	/// </summary>
	public void SetAwardInfo()
	{
		mAwardMoney.text = TPVPRankAwardManager.Self.
			GetData((int)GManData.mPlayer.DSPVP.PVPOrder).DSMoney.ToString().ToHtmlColor("#FFFF99");
		mAwardDiamond.text = TPVPRankAwardManager.Self.
			GetData((int)GManData.mPlayer.DSPVP.PVPOrder).DSDiamond.ToString().ToHtmlColor("#FFFF99");
		mAwardSoulStone_1.text = TPVPRankAwardManager.Self.
			GetData((int)GManData.mPlayer.DSPVP.PVPOrder).DSLCount.ToString().ToHtmlColor("#FFFF99");
		mAwardSoulStone_2.text = TPVPRankAwardManager.Self.
			GetData((int)GManData.mPlayer.DSPVP.PVPOrder).DSSCount.ToString().ToHtmlColor("#FFFF99");
	}
	
	private void SetTodayRule()
	{
		mRuleText.text = (TUITextManager.Self.GetUIText(200711)+GetRuleContent()).
			ToHtmlColor("#FFFF99");
	}
	
	public void SetWinnings(int iWinnings)
	{
		mWinningsText.text = iWinnings.ToString().ToHtmlColor("#FFFF99");
	}
	
	public void SetChallengeNum()
	{
		// Fills the remaining challenge count into the format text. ChangeCDBtn must follow,
		// because FightToGame reads the active button to decide whether challenges remain.
		mChallengeText.text = string.Format(TUITextManager.Self.GetUIText(200483), 
			TCrossServerPVPTime.GetChallengeNum().ToString().ToHtmlColor("#FFFF99"));
		ChangeCDBtn();
	}
	
	public	void SetCDTime(int iSecond)
	{
		if(mChallengeCDTime == null)
		{
			return;
		}
		
		// Skips rewriting the label when it already shows zero.
		if(iSecond == 0 && mChallengeCDTime.text == "00:00:00")
		{
			return;
		}
		// Adds the seconds to midnight of the server day and formats the time of day. Example:
		// 3725 seconds shows "01:02:05".
		DateTime	aDateTime = new DateTime(GManData.mSeverTime.DotNETDateTime.Year, GManData.mSeverTime.DotNETDateTime.Month, GManData.mSeverTime.DotNETDateTime.Day, 0, 0, 0).AddSeconds(iSecond);
		
		mChallengeCDTime.text = aDateTime.ToString("HH:mm:ss");
	}
	#endregion
	
	#region History
	// Caculate History Message
	public static void AddHistoryDataList(TPVPHistoryData iData)
	{
		if(mHistoryDataList == null)
		{
			mHistoryDataList = new List<TPVPHistoryData>();
		}
		if(mHistoryDataList.Count >= mMaxRecordCount)
		{
			mHistoryDataList.RemoveAt(0);
			if(preHistoryListCount > 1)
			{
				preHistoryListCount--;
			}
			
		}
		mHistoryDataList.Add(iData);
		
		if(TCrossServerPVPManager.Self != null)
			if(TCrossServerPVPManager.Self.mUI != null)
				if(TCrossServerPVPManager.Self.mUI.mHistoryObjAy != null)
		{
			TCrossServerPVPManager.Self.mUI.SetHistoryContent();
		}
	}
	// Build Obj
	void BuildHistoryObj()
	{
		// Slot 0 is the History object already in the scene. The other slots are clones of it,
		// made after its collider is added so that each clone carries one.
		mHistoryTextAy = new TextMesh[mMaxRecordCount];
		mHistoryObjAy = new GameObject[mMaxRecordCount];
		mHistoryNameAy = new string[mMaxRecordCount];
		mHistoryMItemAy = new MItem[mMaxRecordCount];
		mLookHistoryEventAy = new UIButtonMessage[mMaxRecordCount];
		
		mHistoryObjAy[0] = FindChild("History").gameObject;
		BoxCollider aBoxCollider = mHistoryObjAy[0].AddComponent<BoxCollider>();
		aBoxCollider.center = new Vector3(135, -27, 0);
		aBoxCollider.size = new Vector3(380, 47, 1);
		
		// Close Useless 
		mHistoryObjAy[0].GetComponent<BoxCollider>("VideoBtn").enabled = false;
		// Clones are parented to this screen, not to the History object, so they can be placed
		// independently.
		for(int ii = 1; ii < mMaxRecordCount; ii++)
		{
			mHistoryObjAy[ii] = GBuild.BuildGameObject(mHistoryObjAy[0]);
			mHistoryObjAy[ii].transform.parent = this.transform;
			mHistoryObjAy[ii].LocalScale(Vector3.one);
		}
		
		for(int ii = 0; ii < mMaxRecordCount; ii++)
		{
			mHistoryTextAy[ii] = mHistoryObjAy[ii].GetComponent<TextMesh>("Word_You");
			TDynamicTextManager.Self.AddFont(mHistoryTextAy[ii]);
			mHistoryTextAy[ii].gameObject.LocalPostion(new Vector3(5.782543f, -28.32407f, 15.96927f));
			mHistoryTextAy[ii].text = "";
			mHistoryObjAy[ii].GetComponent<TextMesh>("Word_Name").gameObject.SetActive(false);
			mHistoryObjAy[ii].GetComponent<TextMesh>("Word_WinLose").gameObject.SetActive(false);
			// Each slot starts hidden with empty text. SetHistoryContent treats empty text as an
			// unused slot.
			mHistoryObjAy[ii].SetActive(false);
			mHistoryMItemAy[ii] = mHistoryObjAy[ii].AddComponent<MItem>();

			// The click reaches LookHistoryEvent by its method name as a string, so renaming that
			// method breaks the history rows.
			mLookHistoryEventAy[ii] = mHistoryObjAy[ii].AddComponent<UIButtonMessage>();
			mLookHistoryEventAy[ii].trigger = UIButtonMessage.Trigger.OnClick;
			mLookHistoryEventAy[ii].target = this.gameObject;
			mLookHistoryEventAy[ii].functionName = "LookHistoryEvent";
			
		}
	}
	
	/// <summary>
	/// Renders new records into the history ring, then lays out the visible rows from oldest to
	/// newest.
	/// </summary>
	public	void SetHistoryContent()
	{
		// Only records not yet rendered are processed. Older slots keep their text.
		for(int i=preHistoryListCount; i<mHistoryDataList.Count; i++)
		{
			DateTime	aNowTime = GManData.mSeverTime.DotNETDateTime;
			TPVPHistoryData	aTempData = mHistoryDataList[i];
			
			double	aSeconds = (aNowTime - aTempData.
				HisDateTime.DotNETDateTime).TotalSeconds;
			string	aTimeHappenMsg = string.Empty;
			// Age under an hour uses one fixed text, under a day uses whole hours, and anything
			// older uses whole days. Example: 7200 seconds gives "2" plus the hours text, and
			// 90000 seconds gives "1" plus the days text.
			if(aSeconds < 3600)
			{
				aTimeHappenMsg = TUITextManager.Self.GetUIText(200163);
			}
			else if(aSeconds >= 3600 && aSeconds < 86400)
			{
				aTimeHappenMsg =	((int)(aSeconds/3600)).ToString() +
					TUITextManager.Self.GetUIText(200167);
			}
			else
			{
				aTimeHappenMsg =	((int)(aSeconds/86400)).ToString() +
					TUITextManager.Self.GetUIText(200164);
			}
			
			// Advances the write slot around the ring. After five records the slots 0 to 4 are
			// full, with start 0 and end 4. A sixth record moves end to 0, which equals start and
			// holds text, so start moves to 1 and slot 0 is overwritten.
			mHistoryMsgEnd = (mHistoryMsgEnd+1)%mMaxRecordCount;
			if(mHistoryMsgEnd == mHistoryMsgStart && mHistoryTextAy[mHistoryMsgStart].text != string.Empty)
			{
				mHistoryMsgStart = (mHistoryMsgStart+1)%mMaxRecordCount;
			}
			
			// mIsBool records whether the player started the fight (IWin or IFailure).
			// LookHistoryEvent uses it to put the player's name on the left.
			if(mHistoryDataList[i].Result == ePVPResult.IWin)
			{
				mHistoryTextAy[mHistoryMsgEnd].text = TUITextManager.Self.GetUIText(200153)+
				aTimeHappenMsg+
					TUITextManager.Self.GetUIText(200154)+" "+mHistoryDataList[i].RivalName.ToHtmlColor("#99FF00")+
						" "+TUITextManager.Self.GetUIText(200155).ToHtmlColor("#00FFFF");
				mHistoryMItemAy[mHistoryMsgEnd].mIsBool = true;
			}
			else if(mHistoryDataList[i].Result == ePVPResult.IFailure)
			{
				mHistoryTextAy[mHistoryMsgEnd].text = TUITextManager.Self.GetUIText(200153)+
				aTimeHappenMsg+
					TUITextManager.Self.GetUIText(200154)+" "+mHistoryDataList[i].RivalName.ToHtmlColor("#99FF00")+
						" "+TUITextManager.Self.GetUIText(200156).ToHtmlColor("#00FFFF");
				mHistoryMItemAy[mHistoryMsgEnd].mIsBool = true;
			}
			else if(mHistoryDataList[i].Result == ePVPResult.RivalFailure)
			{
				mHistoryTextAy[mHistoryMsgEnd].text =
					mHistoryDataList[i].RivalName.ToHtmlColor("#99FF00")+
						" "+aTimeHappenMsg+
							TUITextManager.Self.GetUIText(200154)+TUITextManager.Self.GetUIText(200153)+
								" "+TUITextManager.Self.GetUIText(200155).ToHtmlColor("#00FFFF");
				mHistoryMItemAy[mHistoryMsgEnd].mIsBool = false;
			}
			else if(mHistoryDataList[i].Result == ePVPResult.RivalWin)
			{
				mHistoryTextAy[mHistoryMsgEnd].text =
					mHistoryDataList[i].RivalName.ToHtmlColor("#99FF00")+
						" "+aTimeHappenMsg+
							TUITextManager.Self.GetUIText(200154)+TUITextManager.Self.GetUIText(200153)+
								" "+TUITextManager.Self.GetUIText(200156).ToHtmlColor("#00FFFF");
				mHistoryMItemAy[mHistoryMsgEnd].mIsBool = false;
			}
			
			mHistoryNameAy[mHistoryMsgEnd] = mHistoryDataList[i].RivalName;
			
		}
		// Marks every current record as rendered.
		preHistoryListCount = mHistoryDataList.Count;
		// Row i shows ring slot (start+i) mod 5, placed 47 units below the previous one. mIdx
		// stores the row number so a click can be mapped back to its slot.
		for(int i=0; i<mHistoryDataList.Count; i++)
		{
			if(mHistoryTextAy[(mHistoryMsgStart+i)%mMaxRecordCount].text != string.Empty)
			{
				mHistoryObjAy[(mHistoryMsgStart+i)%mMaxRecordCount].LocalPostion(
					new Vector3(-18f, 268.9342f-47*i, -100));
				mHistoryObjAy[(mHistoryMsgStart+i)%mMaxRecordCount].SetActive(true);
				mHistoryMItemAy[(mHistoryMsgStart+i)%mMaxRecordCount].mIdx = i;
			}
			else
			{
				mHistoryObjAy[(mHistoryMsgStart+i)%mMaxRecordCount].SetActive(false);
			}
			
		}
	}
	/// <summary>
	/// Replays a history fight. Clicks are ignored while PVP is closed or the leader model is
	/// playing.
	/// </summary>
	private void LookHistoryEvent(GameObject iObj)
	{
		if(GMsgPVP.mDSPVPIsOpen == false)
		{
			return;
		}
		
		if(mLeaderModel.gameObject.activeSelf)
		{
			return;
		}
		int	aHistoryID = iObj.GetComponent<MItem>().mIdx;
		
		// The player who started the fight goes on the left: the local player when mIsBool is set,
		// otherwise the rival.
		if(mHistoryMItemAy[(mHistoryMsgStart+aHistoryID)%mMaxRecordCount].mIsBool)
		{
			GMsgWar.mLeftName = GManData.mPlayer.Name;
			GMsgWar.mRightName = mHistoryNameAy[(mHistoryMsgStart+aHistoryID)%mMaxRecordCount];
		}
		else
		{
			GMsgWar.mLeftName = mHistoryNameAy[(mHistoryMsgStart+aHistoryID)%mMaxRecordCount];
			GMsgWar.mRightName = GManData.mPlayer.Name;
		}
		GManData.mPVPKind = 6;
		// Sends how far back the record is from the newest: with five records, row 0 sends 5 and
		// row 4 sends 1.
		GMsgPVP.Send_CrossServerPVP_Msg(4, 0, false, (byte)(mHistoryDataList.Count - aHistoryID));
	}
	#endregion
	#region Rival
	/// <summary>
	/// Row 0 is the Frame object in the scene. The other rows are clones under the drag panel,
	/// spaced 160 units apart.
	/// </summary>
	void BuildRivalObj()
	{
		mRivalObjAy = new GameObject[mMaxRivalCount];
		
		mRivalNameAy = new TextMesh[mMaxRivalCount];
		mRivalRankAy = new TextMesh[mMaxRivalCount];
		mRivalLVAy = new TextMesh[mMaxRivalCount];
		mRivalMItemAy = new MItem[mMaxRivalCount];
		mRivalPicAy = new GameObject[mMaxRivalCount];
		
		mRivalVectoryAy = new TextMesh[mMaxRivalCount];
		mRivalGuildNameAy = new TextMesh[mMaxRivalCount];
		
		mRivalObjAy[0] = FindChild("PlayerChoose/Frame").gameObject;
		mRivalObjAy[0].GetComponent<BoxCollider>().center = new Vector3(0, 0, -50);
		mRivalObjAy[0].GetComponent<BoxCollider>("PVPBtn").center = new Vector3(0, 0, -50);
		
		// Copy Obj
		for(int i=1; i<mMaxRivalCount; i++)
		{
			mRivalObjAy[i] = GBuild.BuildGameObject(mRivalObjAy[0]);
			mRivalObjAy[i].transform.parent = mDragPanel.transform;
			mRivalObjAy[i].LocalScale(Vector3.one);
		}
		
		TextMesh	aTextMesh;
		for(int i=0; i<mMaxRivalCount; i++)
		{
			// The MItem on each fight button stores its row index, which GoFightEvent reads back
			// as the chosen rival.
			mRivalObjAy[i].AddComponent<UIEventListener>("PVPBtn").onClick = GoFightEvent;
			mRivalObjAy[i].AddComponent<MItem>("PVPBtn").mID = i;
			mRivalObjAy[i].SetActive(false);
			
			mRivalNameAy[i] = mRivalObjAy[i].GetComponent<TextMesh>("Word_Name");
			TDynamicTextManager.Self.AddFont(mRivalNameAy[i]);
			mRivalNameAy[i].text = "";
			mRivalRankAy[i] = mRivalObjAy[i].GetComponent<TextMesh>("Word_Rank");
			TDynamicTextManager.Self.AddFont(mRivalRankAy[i]);
			mRivalRankAy[i].text = "";
			mRivalLVAy[i] = mRivalObjAy[i].GetComponent<TextMesh>("Word_Lv");
			TDynamicTextManager.Self.AddFont(mRivalLVAy[i]);
			mRivalLVAy[i].text = "";
			mRivalGuildNameAy[i] = mRivalObjAy[i].GetComponent<TextMesh>("Word_Group");
			TDynamicTextManager.Self.AddFont(mRivalGuildNameAy[i]);
			mRivalGuildNameAy[i].text = "";
			
			mRivalObjAy[i].LocalPostion(new Vector3(0, -160*i, 0));
			mRivalPicAy[i] = new GameObject("Rival");
			mRivalPicAy[i].transform.parent = mRivalObjAy[i].transform;
			mRivalPicAy[i].LocalScale(Vector3.one);
			mRivalPicAy[i].LocalPostion(new Vector3(-234, -32, 0));
			
			mRivalVectoryAy[i] = mRivalObjAy[i].GetComponent<TextMesh>("Word_Win");
			TDynamicTextManager.Self.AddFont(mRivalVectoryAy[i]);
			mRivalVectoryAy[i].text = "";
			// Challenge Btn
			aTextMesh = mRivalObjAy[i].GetComponent<TextMesh>("PVPBtn/Word");
			TDynamicTextManager.Self.AddFont(aTextMesh);
			aTextMesh.text = TUITextManager.Self.GetUIText(200161);
			mRivalObjAy[i].GetComponent<TextMesh>("Word_Lv_Num").gameObject.SetActive(false);
			
			mRivalObjAy[i].GetComponent<TextMesh>("Word_Rank_Num").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Refreshes the player panel, award, rule and winnings, then fills every rival row.
	/// </summary>
	public IEnumerator SetRivalInfo()
	{
		// My Info
		SetMyPVPInfo();
		// Award
		SetAwardInfo();
		// Today Rule
		SetTodayRule();
		// winning
		SetWinnings(GMsgPVP.mWinnings);
		
		// Rival
		for(int i=0; i<mMaxRivalCount; i++)
		{
			mRivalRankAy[i].text = TUITextManager.Self.GetUIText(200158)+mRivalDataAy[i].Rank.ToString();
			mRivalLVAy[i].text = TUITextManager.Self.GetUIText(200162)+":"+mRivalDataAy[i].LV.ToString();
			mRivalNameAy[i].text = mRivalDataAy[i].Name+"(Server:"+mRivalDataAy[i].ServerID.ToString()+")";
			mRivalVectoryAy[i].text = TUITextManager.Self.GetUIText(200740)+mRivalDataAy[i].Combo.BigCombo
				+TUITextManager.Self.GetUIText(200745)+"/"+mRivalDataAy[i].Combo.MiddleCombo
					+TUITextManager.Self.GetUIText(200746)+"/"+mRivalDataAy[i].Combo.SmallCombo
						+TUITextManager.Self.GetUIText(200747)+"";
			mRivalGuildNameAy[i].text = TUITextManager.Self.GetUIText(200790)+":"+mRivalDataAy[i].GuildName;
			
			// A rival with an empty name counts as no rival, and its row stays hidden. Other rows
			// are shown only after their portrait coroutine finishes, so rows appear one at a
			// time.
			if(mRivalDataAy[i].Name == string.Empty)
			{
				mRivalObjAy[i].SetActive(false);
			}
			else
			{
				yield return MGameSys.DoStartCoroutine(SetRivalPic(i));
				mRivalObjAy[i].SetActive(true);
			}
		}
		
		// Drag panel active
		if(mRivalObjAy[2].activeSelf)
		{
			mDragPanel.enabled = true;
		}
		else
		{
			mDragPanel.enabled = false;
		}
	}

	public	IEnumerator SetRivalPic(int i)
	{
		// A monster ID of 0 means no portrait is drawn. The weapon comes from the first equipment
		// entry, and the sub-weapon from Equip2.
		TFMonsterData aMData = mRivalDataAy[i].MData;
		if (aMData.ID != 0)
		{
			if(TSoldierPicManager.Self != null)
				yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(
					mRivalPicAy[i], aMData.ID, true, true, aMData.LV, aMData.EDataAy[0].ID, aMData.Equip2.ID, aMData.FWP, 
						aMData.EMK, aMData.Mark, aMData.Mark2, aMData.HpBonus+aMData.AtkBonus+aMData.RhpBonus));
		}
	}
	#endregion
	
	#region Event
	
	
	/// <summary>
	/// Entry point for opening the screen. It clears any chosen rival, starts the leader portrait
	/// without waiting for it, refreshes the panels and history, hides the lobby, then shows the
	/// screen.
	/// </summary>
	public void ToCrossServerPVP()
	{
		mRivalIndex = -1;
		MGameSys.DoStartCoroutine(SetPlayerPic());
		SetMyPVPInfo();
		SetChallengeNum();
		SetHistoryContent();
		SetTodayRule();
		SetWinnings(GMsgPVP.mWinnings);
		ShowLobbyObj(false);
		ShowUI();
	}
	
	public void ShowLobbyObj(bool iShow)
	{
		// Shows or hides the lobby's main buttons and, when the NPC manager exists, its NPCs.
		TMainUIManger.Self.mUI.MoveUpObj(iShow);
		TMainUIManger.Self.mUI.RightTopThreeBtn(iShow);
		TMainUIManger.Self.mUI.SwitchAllBtn(iShow);
		if(MNpcManager.Self != null)
		{
			MNpcManager.Self.Visible(iShow);
		}
	}
	
	public void ShowUI()
	{
		// Sets the countdown target to 21:30 of the current server day, which starts the Update
		// timer.
		mActDateTime = new DateTime(GManData.mSeverTime.DotNETDateTime.Year,
			GManData.mSeverTime.DotNETDateTime.Month, GManData.mSeverTime.DotNETDateTime.Day,
				21, 30, 0);
		
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.sLobbyState = eLobby.PVP;
		this.Show();
		// On return from a fight this clears the fight flags and closes the small loading screen.
		if(GManData.bIsPVPFight)
		{
			GManData.mPVPKind = 0;
			GManData.bIsPVPFight = false;
			MGameSys.Self.LoadingIsOpen(false, eLoadAnimState.Small);
		}
	}
	

	
	/// <summary>
	/// Leaves the screen: it sends PVP message 2, unregisters this screen as the current UI,
	/// restores the lobby and clears the fight guard.
	/// </summary>
	private void BackBtnEvent(GameObject iObj)
	{
		if(mLeaderModel.gameObject.activeSelf)
		{
			return;
		}
		
		GMsgPVP.Send_CrossServerPVP_Msg(2, 0, false, 0);
		
		TMainUIManger.Self.mUI.mNowUI = null;
		TMainUIManger.sLobbyState = eLobby.None;
		this.UnShow();
		ShowLobbyObj(true);
		mIsFight = false;
	}
	/// <summary>
	/// CD Event
	/// </summary>
	/// <param name="iObj">
	/// A <see cref="GameObject"/>
	/// </param>
	private void CDTimeEvent(GameObject iObj)
	{
		if(GMsgPVP.mDSPVPIsOpen == false)
		{
			return;
		}
		
		if(mLeaderModel.gameObject.activeSelf)
		{
			return;
		}
		
		// Does nothing when no cooldown is running.
		if(TCrossServerPVPTime.mCDSecond <= 0)
		{
			return;
		}
		
		// With confirmations off, the cooldown is bought at once. Otherwise CDTimeZero runs from
		// the box's OK button.
		if(mAskConsumptionOn == false)
		{
			CDTimeZero();
			return;
		}
		
		TInfoBoxData aData;
		aData.BoxType = eBoxType.TwoBtn;
		aData.OkText = TUITextManager.Self.GetUIText(100001);
		aData.CancelText = TUITextManager.Self.GetUIText(100002);
		aData.TitleText = "";
		aData.IsTitle = true;
		aData.IsBlack = true;
		aData.IsTextMiddle = false;
		// The cost placed in the text comes from the same call that CDTimeZero checks against the
		// diamond balance.
		aData.ContentText = string.Format(TUITextManager.Self.GetUIText(200176), GManData.GetCrossServerPVPCDDiamond());
		aData.CancelEvent = null;
		aData.OkEvent = CDTimeZero;
		aData.MiddleText = "";
		aData.MiddleEvent = null;
		MInfoBox.Self.ShowBox(aData);
	}
	
	/// <summary>
	/// Refuses with a message when diamonds are short. Otherwise it sends store purchase 12 with
	/// the cost as a double.
	/// </summary>
	private void CDTimeZero()
	{
		if( GManData.mPlayer.KeepData.Diamond < GManData.GetCrossServerPVPCDDiamond() )
		{
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200044), TUITextManager.Self.GetUIText(100009));
			return;
		}
		GMsgStore.Send_StoreBuy_Msg(12, Convert.ToDouble(GManData.GetCrossServerPVPCDDiamond()));
	}
	
	/// <summary>
	/// Buy CD Event
	/// </summary>
	/// <param name="iObj">
	/// A <see cref="GameObject"/>
	/// </param>
	private void BuyChanllegeEvent(GameObject iObj)
	{
		if(GMsgPVP.mDSPVPIsOpen == false)
		{
			return;
		}
		if(mLeaderModel.gameObject.activeSelf)
		{
			return;
		}
		
		// At 1000 or more bought challenges, a message is shown and nothing is bought.
		if(GManData.mPlayer.DSPVP.BCHN >= 1000)
		{
			MInfoBox.Self
				.ShowMessage(TUITextManager.Self.GetUIText(200451), "");
			return;
		}
		
		if(mAskConsumptionOn == false)
		{
			BuyChanllengeNum();
			return;
		}
			
		TInfoBoxData aData;
		aData.BoxType = eBoxType.TwoBtn;
		aData.OkText = TUITextManager.Self.GetUIText(100001);
		aData.CancelText = TUITextManager.Self.GetUIText(100002);
		aData.TitleText = "";
		aData.IsTitle = true;
		aData.IsBlack = true;
		aData.IsTextMiddle = false;
		aData.CancelEvent = null;
		aData.ContentText = string.Format(TUITextManager.Self.GetUIText(200742), GManData.GetBuyCrossServerPVPChallengeNumDia());
		aData.OkEvent = BuyChanllengeNum;
		aData.MiddleText = "";
		aData.MiddleEvent = null;
		MInfoBox.Self.ShowBox(aData);
	}
	
	/// <summary>
	/// Same diamond check as CDTimeZero, but it sends store purchase 13 with the challenge price.
	/// </summary>
	private void BuyChanllengeNum()
	{
		if( GManData.mPlayer.KeepData.Diamond < GManData.GetBuyCrossServerPVPChallengeNumDia() )
		{
			MInfoBox.Self
				.ShowMessage(TUITextManager.Self.GetUIText(200044),
					TUITextManager.Self.GetUIText(100009));
			return;
		}

		GMsgStore.Send_StoreBuy_Msg(13, Convert.ToDouble(GManData.GetBuyCrossServerPVPChallengeNumDia()));
	}
	/// <summary>
	/// Fight Event
	/// </summary>
	/// <param name="iObj">
	/// A <see cref="GameObject"/>
	/// </param>
	private void GoFightEvent(GameObject iObj)
	{
		if(GMsgPVP.mDSPVPIsOpen == false)
		{
			return;
		}
		
		if(mLeaderModel.gameObject.activeSelf)
		{
			return;
		}
		// The row index was stored on the button's MItem by BuildRivalObj.
		mRivalIndex = iObj.GetComponent<MItem>().mID;
		FightToGame();
	}
	
	/// <summary>
	/// Also called directly, so it relies on mRivalIndex already being set.
	/// </summary>
	public void FightToGame()
	{
		if(mRivalIndex == -1)
		{
			return;
		}
		// A visible cooldown button means challenges remain (see ChangeCDBtn). Otherwise the
		// purchase flow starts instead of a fight.
		if(mCDEvent.gameObject.activeSelf)
		{
			if(TCrossServerPVPTime.mCDSecond <= 0.0f)
			{
				// Blocks a second request until the fight result comes back and SetLeaderAnim or
				// SetFightState clears the flag.
				if(mIsFight)
				{
					return;
				}
				mIsFight = true;
				TCrossServerPVPTime.mCDTimeIsZero = false;
				GMsgWar.mLeftName = GManData.mPlayer.Name;
				GMsgWar.mRightName = mRivalDataAy[mRivalIndex].Name;
				GManData.mPVPKind = 5;
				// The rival is sent 1-based: row 0 sends 1.
				GMsgPVP.Send_CrossServerPVP_Msg(6, (byte)(mRivalIndex+1), true, 0);
			}
			else
			{
				// A cooldown is still running, so the purchase prompt opens instead.
				CDTimeEvent(null);
			}
		}
		else
		{
			BuyChanllegeEvent(null);
		}
	}
	
	/// <summary>
	/// Plays the fight result on the leader of the active team, chosen the same way as
	/// SetPlayerPic. It waits 2 seconds after a Die animation and 1 second otherwise. It then hides
	/// the model, refreshes the challenge count and clears the rival choice and fight guard, which
	/// unblocks input.
	/// </summary>
	public	IEnumerator SetLeaderAnim(eSangoAnim iAnim)
	{
		TSaveItem	aLeader;
		if(GManData.mPlayer.PvPTeamIDX == 1)
		{
			aLeader = GManData.mPlayer.ItemAy[GManData.mPlayer.PvPTeam2[0]-1];
		}
		else if(GManData.mPlayer.PvPTeamIDX == 2)
		{
			aLeader = GManData.mPlayer.ItemAy[GManData.mPlayer.PvPTeam3[0]-1];
		}
		else
		{
			aLeader = GManData.mPlayer.ItemAy[GManData.mPlayer.PvPTeam[0]-1];
		}
		
		// The flash flag is bit 1 of the leader's Mark. Weapon ID 0 is used when the first
		// equipment slot is empty. A non-zero slot value is a 1-based index into EItemAy.
		yield return StartCoroutine(SetLeaderModel(aLeader.ID, GMark.Is(aLeader.Mark, (byte)1), aLeader.EquipAy[0] == 0 ? (ushort)0 : GManData.mPlayer.EItemAy[aLeader.EquipAy[0]-1].ID));
		
		yield return StartCoroutine(mLeaderModel.PlayAnim(iAnim));
		if(iAnim == eSangoAnim.Die)
		{
			yield return new WaitForSeconds(2.0f);
		}
		else
		{
			yield return new WaitForSeconds(1.0f);
		}
		
		mLeaderModel.gameObject.SetActive(false);
		
		SetChallengeNum();
		mRivalIndex = -1;
		mIsFight = false;
	}
	
	private	IEnumerator SetLeaderModel(int iNpcID, bool iFlash, ushort iWeaponID)
	{
		// Clears the reused model before the new NPC and weapon are loaded, and activates it so
		// its coroutines run.
		mLeaderModel.Clear();
		mLeaderModel.gameObject.SetActive(true);
		yield return StartCoroutine(mLeaderModel.SetNPCID(iNpcID, iFlash));
		yield return StartCoroutine(mLeaderModel.SetWeapon(iWeaponID, true));
		if(iFlash)
		{
			mLeaderModel.SetBossParticleVisible(true);
		}
		yield return StartCoroutine(mLeaderModel.PlayAnim(eSangoAnim.Ready));
	}
	public void SetLeaderVisible(bool iVisible)
	{
		mLeaderModel.gameObject.SetActive(iVisible);
		mRivalIndex = -1;
	}
	#endregion
	
	/// <summary>
	/// Rule 104 and any value not listed fall back to the same text as rule 101.
	/// </summary>
	public static string GetRuleContent()
	{
		switch(mRule)
		{
			case 101:
				return TUITextManager.Self.GetUIText(200712);
			case 102:
				return TUITextManager.Self.GetUIText(200713);
			case 103:
				return TUITextManager.Self.GetUIText(200714);
			case 105:
				return TUITextManager.Self.GetUIText(200716);
			case 106:
				return TUITextManager.Self.GetUIText(200748);
			case 107:
				return TUITextManager.Self.GetUIText(200749);
			case 108:
				return TUITextManager.Self.GetUIText(200750);
			case 109:
				return TUITextManager.Self.GetUIText(200751);
			default:
				return TUITextManager.Self.GetUIText(200712);
		}
	}
	
	private void ChangeCDBtn()
	{
		// With challenges left, only the cooldown and fight button is shown. With none left, only
		// the buy button is shown.
		if(TCrossServerPVPTime.GetChallengeNum() > 0)
		{
			mCDEvent.gameObject.SetActive(true);
			mBuyChanllegeEvent.gameObject.SetActive(false);
		}
		else
		{
			mCDEvent.gameObject.SetActive(false);
			mBuyChanllegeEvent.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Toggles the confirmation boxes for diamond purchases and swaps the label text to match.
	/// </summary>
	private void ChangeDiamondConsumptionStatus(GameObject iObj)
	{
		if(mAskConsumptionOn)
		{
			mAskConsumptionOn = false;
			mAskConsumptionText.text = TUITextManager.Self.GetUIText(200739);
		}
		else
		{
			mAskConsumptionOn = true;
			mAskConsumptionText.text = TUITextManager.Self.GetUIText(200738);
		}
	}
	/// <summary>
	/// Fight resume 
	/// </summary>
	public void SetFightState()
	{
		mIsFight = false;
	}
}

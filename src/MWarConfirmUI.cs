/*
 * Drives the pre-battle confirmation screen: it shows the player's five teams of five soldiers,
 * the leader skills of the chosen team and of a helping friend's soldier, and the buttons that
 * start a stage or a repeated auto-clear of it. Init builds every button and picture holder once;
 * Show then fills the soldier pictures, stage names and button layout through the ShowUI
 * coroutine. Page buttons change only the team shown on screen (mNowShowTeamIdx); that team is
 * sent to the server as a team change when the player confirms, auto-clears or closes the screen.
 * The clear-stage flow moves through ClearStageBtnEvent, then the round buttons, then
 * OkRoundBtnEvent, and keeps its state in mClearRound and in PuzzleConst flags.
 */
using UnityEngine;
using System;
using System.Collections;

public class MWarConfirmUI : MBaseUI
{								
	/// <summary>
	/// Set to true whenever a confirm path sends a team change instead of entering the war
	/// directly; Init and Show reset it to false.
	/// </summary>
	public bool					mIsGoWar = false;	
	
	private UIButtonMessage[] 	mTeamBtnAy;			//輪流顯示的Btn
	private	UISprite[]			mBtnGroundAy;
	private	TextMesh[]			mBtnTextAy;
		
	/// <summary>
	/// Index of the team page shown on screen, from 0 to 4. It can differ from
	/// GManData.mPlayer.FightTeamIDX until a team change is sent.
	/// </summary>
	private byte				mNowShowTeamIdx = 0;
	/// <summary>
	/// One parent object per team page; SetTeamBtn keeps only the selected page active.
	/// </summary>
	private GameObject[]		mTeamFrameAy;		
	
	private TextMesh			mMainWarName;
	private TextMesh			mSecondWarName;
	private	TextMesh			mOkWord;			//出去的確定btn
	
	/// <summary>
	/// Holds 25 picture holders, five per team; slot j of team i is at index i*5+j, so slot 3 of
	/// team 2 is index 13.
	/// </summary>
	private GameObject[]		mSoldierBtnAy;	
	/// <summary>
	/// Number of rounds picked for auto-clear. It is a byte, so AddRoundBtnEvent stops it at 255
	/// and SetRoundBtnVisible resets it to 1.
	/// </summary>
	public byte 				mClearRound = 1;
	private			UIButtonMessage	mClearStageBtn;
	private		UIButtonMessage	mOkBtn_2;
	private		UIButtonMessage	mOkRoundBtn;
	private		UIButtonMessage	mAddRoundBtn;
	private		UIButtonMessage	mDecRoundBtn;
	
	private		UIButtonMessage	mOkBtn;
	
	private		TextMesh		mMySkillWord;
	private		TextMesh		mFriendSkillWord;
	
	private	TextMesh		mMySkillName;
	private	TextMesh		mFriendSkillName;
	
	private	TextMesh		mFSillInfo;
	private	TextMesh		mMSkillInfo;

	
	/// <summary>
	/// Holder for the friend's helping soldier picture, filled by SetFriendSoldier.
	/// </summary>
	private GameObject 	mFriendSoldierBtn;
	
	private GameObject	mSoldierFrame;			
	
	/// <summary>
	/// Must run once before Show, because every later method uses the objects and buttons created
	/// here.
	/// </summary>
	public void Init()
	{
	//Function Init
		
		for(int i=1 ; i<6 ; i++)
		{
			// Page button labels are numbered 1 to 5, so the child path and the appended number
			// both use i.
			TextMesh aLabbel = GetComponent<TextMesh>(this,"PageBtn_"+i+"/Word");
			TDynamicTextManager.Self.AddFont(aLabbel);
			aLabbel.text = (TUITextManager.Self.GetUIText(10018)+i).ToHtmlColor("#FFFFFF");
		}
		
		mMySkillWord = GetComponent<TextMesh>(this,"Word_LSK_1");
		TDynamicTextManager.Self.AddFont(mMySkillWord);
		mMySkillWord.text = TUITextManager.Self.GetUIText(200001);
		
		mFriendSkillWord = GetComponent<TextMesh>(this,"Word_LSK_2");
		TDynamicTextManager.Self.AddFont(mFriendSkillWord);
		mFriendSkillWord.text = TUITextManager.Self.GetUIText(200002);
		
		mMySkillName = GetComponent<TextMesh>(this,"Word_LSKName_1");
		TDynamicTextManager.Self.AddFont(mMySkillName);
		
		mFriendSkillName = GetComponent<TextMesh>(this,"Word_LSKName_2");
		TDynamicTextManager.Self.AddFont(mFriendSkillName);
		
		mFSillInfo = GetComponent<TextMesh>(this,"Word_HelpInfo");
		TDynamicTextManager.Self.AddFont(mFSillInfo);
		
		mMSkillInfo = GetComponent<TextMesh>(this,"Word_LSKInfo");
		TDynamicTextManager.Self.AddFont(mMSkillInfo);
		
		mOkWord = GetComponent<TextMesh>(this,"OkBtn/Word");
		TDynamicTextManager.Self.AddFont(mOkWord);
		mOkWord.text = TUITextManager.Self.GetUIText(10235);
		
		mIsGoWar = false;
		
		mMainWarName = GetComponent<TextMesh>(this,"Word_MainWar");
		TDynamicTextManager.Self.AddFont(mMainWarName);
		// Moves the main stage name to a fixed x while keeping its y and z, and left-anchors it so
		// names of any length start at the same point.
		mMainWarName.gameObject.LocalPostion(new Vector3(-284.0f, mMainWarName.transform.localPosition.y,mMainWarName.transform.localPosition.z));
		mMainWarName.anchor = TextAnchor.MiddleLeft;
		
		mSecondWarName = GetComponent<TextMesh>(this,"Word_SecondWar");
		TDynamicTextManager.Self.AddFont(mSecondWarName);
		
		// mOkBtn is set up first because the clear-stage, second OK and round buttons below are
		// all cloned from it.
		mOkBtn = AddComponent<UIButtonMessage>(this,"OkBtn");
		mOkBtn.trigger = UIButtonMessage.Trigger.OnClick;
		mOkBtn.target = gameObject;
		mOkBtn.functionName = "OkBtnEvent";
		mOkBtn.LocalPostion(new Vector3(105.348F ,-462.2668F ,-25.60163F ));
			
		// The friend soldier holder is created in code and scaled to 0.9, a bit larger than the
		// 0.85 used for the team soldiers.
		mFriendSoldierBtn = new GameObject("FriendSoldier");
		AddChild(this,mFriendSoldierBtn);
		mFriendSoldierBtn.LocalScale(new Vector3(0.9F,0.9F,0.9F));
		
		mFriendSoldierBtn.LocalPostion(new Vector3(215.1286F, -167.6199F,8.296539F));
		
		// Five team frames, each with five soldier holders, for 25 holders in all.
		mTeamFrameAy = new GameObject[5];
		mSoldierBtnAy = new GameObject[25];
		// 可換上陣隊伍按鍵 Create 
		for(int i=0 ; i<mTeamFrameAy.Length ; i++)
		{		
			mTeamFrameAy[i] = new GameObject("Team"+i);
			AddChild(this,mTeamFrameAy[i]);
			mTeamFrameAy[i].LocalScale(new Vector3(1f,1f,1f));
			mTeamFrameAy[i].LocalPostion(Vector3.zero);		
			
			for(int aSoldierIdx = 0 ; aSoldierIdx<5 ; aSoldierIdx++)
			{
				// Flattens team i and slot aSoldierIdx into the single array; team 1 slot 0 gives
				// index 5.
				int aBtnIdx = i*5 + aSoldierIdx;
				mSoldierBtnAy[aBtnIdx] = new GameObject("Soldier"+aBtnIdx);
				AddChild(mTeamFrameAy[i],mSoldierBtnAy[aBtnIdx]);
				
				mSoldierBtnAy[aBtnIdx].LocalScale(new Vector3(0.85F,0.85F,0.85F));
				mSoldierBtnAy[aBtnIdx].LocalPostion(Vector3.zero);
			}
			
			// The five slots of every team share the same x positions, and only the active frame
			// shows them.
			mSoldierBtnAy[i*5].LocalPostion(new Vector3(-247.7313F, -167.6199F, 8.296539F));
			mSoldierBtnAy[i*5+1].LocalPostion(new Vector3(-160.1252F, -167.6199F, 8.296539F));
			mSoldierBtnAy[i*5+2].LocalPostion(new Vector3(-71.937F, -167.6199F, 8.296539F));
			mSoldierBtnAy[i*5+3].LocalPostion(new Vector3(16.51552F, -167.6199F, 8.296539F));
			mSoldierBtnAy[i*5+4].LocalPostion(new Vector3(105.607F, -167.6199F, 8.296539F));	
		}
		
		mTeamBtnAy = new UIButtonMessage[5];
		mBtnGroundAy = new UISprite[5];
		mBtnTextAy = new TextMesh[5];
		// 建立按鈕 Create 
		int aBtnCnt = mTeamBtnAy.Length;
		for(int i=0 ; i<aBtnCnt ; i++)
		{
			mTeamBtnAy[i] = AddComponent<UIButtonMessage>(this,"PageBtn_"+(i+1));
			// The UIButton component is switched off on each page button, and SetTeamBtn sets its
			// sprite, color and depth by hand.
			mTeamBtnAy[i].GetComponent<UIButton>().enabled = false;
			mTeamBtnAy[i].trigger = UIButtonMessage.Trigger.OnClick;
			mTeamBtnAy[i].target = gameObject;
			mTeamBtnAy[i].functionName = "ChangeTeamEvent";
			
			// The MItem carries the page index i, which ChangeTeamEvent reads from the clicked
			// object.
			MItem aItem = mTeamBtnAy[i].AddComponent<MItem>();
			aItem.mIdx = i;
			
			mBtnGroundAy[i] = mTeamBtnAy[i].GetComponent<UISprite>("Background");
			mBtnTextAy[i] = mTeamBtnAy[i].GetComponent<TextMesh>("Word");
			TDynamicTextManager.Self.AddFont(mBtnTextAy[i]);
		}
		
		// ResetData must run before SetTeamBtn so the first highlighted page is the team the
		// player fights with.
		ResetData();
		SetTeamBtn(mNowShowTeamIdx);
		
		// The clone is named and parented before the label lookup on "mClearStageBtn/Word",
		// because that path search depends on both.
		mClearStageBtn = GBuild.BuildGameObject (mOkBtn.gameObject).GetComponent<UIButtonMessage>();
		mClearStageBtn.gameObject.name = "mClearStageBtn";
		AddChild(this,mClearStageBtn.gameObject);
		mClearStageBtn.LocalPostion (new Vector3(-151.1036f,  -462.5404f, -25.6f));
		mClearStageBtn.LocalScale(Vector3.one);
		mClearStageBtn.target = this.gameObject;
		mClearStageBtn.trigger = UIButtonMessage.Trigger.OnClick;
		mClearStageBtn.functionName ="ClearStageBtnEvent";
		mClearStageBtn.gameObject.SetActive(false);
		
		TextMesh aClearLabel = GetComponent<TextMesh>(this,"mClearStageBtn/Word");
		TDynamicTextManager.Self.AddFont(aClearLabel);
		aClearLabel.text = TUITextManager.Self.GetUIText(200435).ToHtmlColor("#FFFF99");
		
		// The second OK button calls the same OkBtnEvent as mOkBtn. ButtonPosAdjustment later
		// picks which of the two is shown.
		mOkBtn_2 = GBuild.BuildGameObject (mOkBtn.gameObject).GetComponent<UIButtonMessage>();
		mOkBtn_2.gameObject.name = "mOkBtn_2";
		AddChild(this,mOkBtn_2.gameObject);
		mOkBtn_2.LocalPostion (new Vector3(105.348f,  -462.2668f, -25.60163f));
		mOkBtn_2.LocalScale(Vector3.one);
		mOkBtn_2.target = this.gameObject;
		mOkBtn_2.trigger = UIButtonMessage.Trigger.OnClick;
		mOkBtn_2.functionName ="OkBtnEvent";
		// mOkBtn is hidden only after mOkBtn_2 has been cloned from it.
		mOkBtn.gameObject.SetActive(false);
		
		// The add and dec buttons reuse the OK button's look, but the sword and word are hidden
		// and the background becomes an arrow sprite.
		mAddRoundBtn = GBuild.BuildGameObject (mOkBtn.gameObject).GetComponent<UIButtonMessage>();
		mAddRoundBtn.gameObject.name = "mAddRoundBtn";
		AddChild(this,mAddRoundBtn.gameObject);
		mAddRoundBtn.LocalPostion (new Vector3(218.4961f,  -462.2668f, -25.60163f));
		mAddRoundBtn.LocalScale(Vector3.one);
		mAddRoundBtn.target = this.gameObject;
		
		mAddRoundBtn.gameObject.FindChild("Sword").gameObject.SetActive(false);
		mAddRoundBtn.gameObject.FindChild("Background").GetComponent<UISprite>().spriteName="ArrowUp";
		mAddRoundBtn.gameObject.FindChild("Background").GetComponent<UISprite>().gameObject.LocalScale(new Vector3(90f,90f,1f));
		mAddRoundBtn.gameObject.FindChild("Background").GetComponent<UISprite>().gameObject.LocalPostion(new Vector3(-72.80032f,0f,0f));
		// The add arrow is turned 180 degrees. The dec arrow below keeps the sprite's own
		// direction, so the two point opposite ways.
		mAddRoundBtn.gameObject.FindChild("Background").GetComponent<UISprite>().transform.localEulerAngles=new Vector3(0f,0f,180f);
		mAddRoundBtn.gameObject.FindChild("Word").gameObject.SetActive(false);
		
		mAddRoundBtn.trigger = UIButtonMessage.Trigger.OnClick;
		mAddRoundBtn.functionName ="AddRoundBtnEvent";
		mAddRoundBtn.gameObject.SetActive(false);
		
		// Each round button starts hidden; SetRoundBtnVisible shows them and ButtonPosAdjustment
		// hides them again.
		mDecRoundBtn = GBuild.BuildGameObject (mOkBtn.gameObject).GetComponent<UIButtonMessage>();
		mDecRoundBtn.gameObject.name = "mDecRoundBtn";
		AddChild(this,mDecRoundBtn.gameObject);
		mDecRoundBtn.LocalPostion (new Vector3(-269.1474f,  -462.2668f, -25.60163f));
		mDecRoundBtn.LocalScale(Vector3.one);
		mDecRoundBtn.target = this.gameObject;
		mDecRoundBtn.gameObject.FindChild("Sword").gameObject.SetActive(false);
		mDecRoundBtn.gameObject.FindChild("Background").GetComponent<UISprite>().spriteName="ArrowUp";
		mDecRoundBtn.gameObject.FindChild("Background").GetComponent<UISprite>().gameObject.LocalScale(new Vector3(90f,90f,1f));
		mDecRoundBtn.gameObject.FindChild("Background").GetComponent<UISprite>().gameObject.LocalPostion(new Vector3(68.98874f,0f,0f));
		mDecRoundBtn.gameObject.FindChild("Word").gameObject.SetActive(false);
		
		
		mDecRoundBtn.trigger = UIButtonMessage.Trigger.OnClick;
		mDecRoundBtn.functionName ="DecRoundBtnEvent";
		mDecRoundBtn.gameObject.SetActive(false);
		
		
		// The OK-round button sits at the x that ButtonPosAdjustment also gives to mOkBtn, between
		// the dec and add buttons.
		mOkRoundBtn = GBuild.BuildGameObject (mOkBtn.gameObject).GetComponent<UIButtonMessage>();
		mOkRoundBtn.gameObject.name = "mOkRoundBtn";
		AddChild(this,mOkRoundBtn.gameObject);
		mOkRoundBtn.LocalPostion (new Vector3(-26.85417f,  -462.2668f, -25.60163f));
		mOkRoundBtn.LocalScale(Vector3.one);
		mOkRoundBtn.target = this.gameObject;
		mOkRoundBtn.gameObject.FindChild("Sword").gameObject.SetActive(false);
		mOkRoundBtn.gameObject.FindChild("Word").gameObject.LocalPostion(new Vector3(0.7763691f,2.729156f, 25.60183f));
		
		mOkRoundBtn.trigger = UIButtonMessage.Trigger.OnClick;
		mOkRoundBtn.functionName ="OkRoundBtnEvent";
		mOkRoundBtn.gameObject.SetActive(false);
		
	}
	
	/// <summary>
	/// Destroys the whole screen object along with every child and clone made in Init.
	/// </summary>
	public void Free()
	{
	//Function Free
		
		GameObject.Destroy(gameObject);	
	}
	
	/// <summary>
	/// Opened from the friend-help step: the main menu buttons are switched off and this screen is
	/// registered as the current UI before Show.
	/// </summary>
	public void FriendHelpToWarConfirm()
	{
		TMainUIManger.Self.mUI.SwitchAllBtn(false);
		TMainUIManger.Self.mUI.mNowUI = this;		
		Show();
	}
	
	/// <summary>
	/// Goes back to the friend-help screen. UnShow runs first and may send a team change; then the
	/// back handler is set to the friend-help object under "SecondWarToFriendHelp".
	/// </summary>
	public void WarConfirmToFriendHelp()
	{
		TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
		TFriendHelpManager.Self.mUI.gameObject.SetActive(true);
		UnShow();
		
		TMainUIManger.Self.mUI.RetrunBack(TFriendHelpManager.Self.mUI.gameObject,"SecondWarToFriendHelp");
		
		TMainUIManger.Self.mUI.SwitchAllBtn(true);
	}
	
	//Send To Server
	private void OkBtnEvent()
	{
		// Clears any pending purchased auto-clear so a plain entry is not sent as a clear run.
		PuzzleConst.BuyNormalWarClear = false;
		PuzzleConst.BuyNormalWarClearRound= 1;
		
		// If the shown team is not the fighting team, only the team change is sent here, after
		// CheckEleChange allows it, and no war entry is sent on this path.
		if(mNowShowTeamIdx != GManData.mPlayer.FightTeamIDX)
		{
			if(GMsgWar.CheckEleChange(TFileWar.sNowWarID) ==false)
				return;
			
			mIsGoWar = true;
			GMsgSoliderItem.Send_ChangeTeam_Msg(mNowShowTeamIdx);
		}
		else
		{
			// Modes other than PvE and SiegePvE send nothing here.
			switch(MMapChanSys.Self.mMode)
			{
			case ePuzzleMode.PvE:	//進關卡
				// Bit 1 of GameMark not set takes the tutorial path. A fixed result is built
				// locally and the game starts at once, without a war message to the server.
				if(GMark.Is(GManData.mPlayer.GameMark ,1) == false)
				{
					MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.Lobby_WaitToBattleStep_3;
					TMissonResultType aData;
					aData = new TMissonResultType();
					// Each of the 10 result entries gets a 5-slot monster array; in the tutorial
					// only the first one or two entries are filled.
					aData.DataAy = new TMRMonsterType2[10];
					for(int i=0 ; i<10 ; i++)
					{
						aData.DataAy[i].DataAy = new TMRMonsterType[5];
					}
					// WarStepTmp picks the tutorial table: 0 gives a two-wave stage with teach
					// table One, and any other value gives a one-wave stage with teach table Two.
					if(MNewUserGuide.Self.WarStepTmp == 0)
					{
						aData.ID = 9001;
						aData.Bonus = 0;
						
						aData.DataAy[0].MK = 1;
						aData.DataAy[0].DataAy[0].ID = 50007;
						aData.DataAy[0].DataAy[0].MK = 0;
						aData.DataAy[0].DataAy[0].EQK = 0;
						
						aData.DataAy[1].MK = 1;
						aData.DataAy[1].DataAy[0].ID = 50008;
						aData.DataAy[1].DataAy[0].MK = 0;
						aData.DataAy[1].DataAy[0].EQK = 0;
						
						MMapChanSys.Self.mTeachTable = ePuzzleTeachTable.One;
					}
					else
					{
						aData.ID = 9002;
						aData.Bonus = 0;
						
						aData.DataAy[0].MK = 1;
						aData.DataAy[0].DataAy[0].ID = 50009;
						aData.DataAy[0].DataAy[0].MK = 0;
						aData.DataAy[0].DataAy[0].EQK = 0;
						
						MMapChanSys.Self.mTeachTable = ePuzzleTeachTable.Two;
					}
					
					GMsgWar.mData = aData;
					// On the tutorial path the stage's energy cost is taken from the local player
					// data, because no server round trip happens.
					GManData.mPlayer.Energy -= TFileWar.Self.mWar.FindData(TFileWar.sNowWarID).ENG;
				
					//進入關卡
					MGameSys.Self.StartCoroutine(MMapChanSys.Self.ToGame());
				}
				else
				{

					MMapChanSys.Self.mTeachTable = ePuzzleTeachTable.None;
					// The war ID range picks the entry message: 30000–39999 goes to the YY war,
					// 50000–59999 to the Lubu war, and anything else to the normal war.
					if(TFileWar.sNowWarID >= 30000  && TFileWar.sNowWarID < 40000)		//YY
					{
						GMsgWar.Send_IntoYYWar_Msg( TFileWar.sNowWarID ,false);
					}
					else if(TFileWar.sNowWarID >= 50000  && TFileWar.sNowWarID < 60000)
					{
						GMsgWar.Send_IntoLubuWar_Msg( TFileWar.sNowWarID ,false);
					}
					else
					{
						GMsgWar.Send_IntoNormalWar_Msg( TFileWar.sNowWarID ,false);
					}
			
				}
				break;
				
			// Siege entry uses the player's NPID, not the current war ID.
			case ePuzzleMode.SiegePvE:
				GMsgWar.Send_IntoSiegeWar_Msg( GManData.mPlayer.NPID ,false);
				break;
				
			}
		}
		// Runs on every path, including the early return-less team-change branch, so a normal
		// confirm never carries an auto-clear stage ID.
		PuzzleConst.PvEAutoClearStage = 0;
	}
	
	/// <summary>
	/// Resets the flags that a previous visit or clear flow may have left set.
	/// BuyNormalWarClearRound 0 means no purchased rounds are pending.
	/// </summary>
	public override void Show()
	{	
		TMainUIManger.Self.mUI.mIsSTABtn = false;

		TMainUIManger.Self.mUI.mIsTeamBuild = false;
		mIsGoWar = false;
		PuzzleConst.BuyNormalWarClearRound = 0;
		
		// ShowUI runs on MGameSys, not on this object, because it deactivates this GameObject
		// partway through, and Unity stops coroutines on a deactivated object.
		MGameSys.Self.StartCoroutine(ShowUI());
	}
	
	
	
	/// <summary>
	/// Fills the 25 holders from TeamDataAy, loading pictures one at a time because each call is
	/// awaited, and then re-applies the current page.
	/// </summary>
	private IEnumerator SetSoldier()
	{
		for(int i=0 ; i<GManData.mPlayer.TeamDataAy.Length ; i++)
		{
			for(int j=0 ; j<GManData.mPlayer.TeamDataAy[i].DataAy.Length ; j++)
			{
				// Team slots hold 1-based indexes into ItemAy, and a value of 0 or below means an
				// empty slot, which gets picture ID 0.
				if(GManData.mPlayer.TeamDataAy[i].DataAy[j]<=0)
				{
					yield return MGameSys.Self.StartCoroutine(TSoldierPicManager.Self.SetMonterPic(mSoldierBtnAy[i*5+j],0));
				}
				else
				{
					// The slot value minus one gives the ItemAy entry; slot value 7 reads
					// ItemAy[6].
					int aID = GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[i].DataAy[j]-1].ID;
					int aLv = GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[i].DataAy[j]-1].Lv;
					int EIdx = GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[i].DataAy[j]-1].EquipAy[0];
					int ESubIdx = GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[i].DataAy[j]-1].Equip2;
					// EquipAy[0] and Equip2 are 1-based indexes into EItemAy, with 0 meaning none.
					// The four branches pass 0 for each missing one and the equipment ID for each
					// present one.
					if(EIdx == 0 && ESubIdx == 0)
					{
						yield return MGameSys.Self.StartCoroutine(TSoldierPicManager.Self.SetMonterPic(
							mSoldierBtnAy[i*5+j],
							aID ,
							true,
							true,
							0,
							0,
							0,
							0,
							0,GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[i].DataAy[j]-1].Mark,
							GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[i].DataAy[j]-1].Mark2,0));
					}
					else if(EIdx == 0 &&ESubIdx != 0)
					{
						yield return MGameSys.Self.StartCoroutine(TSoldierPicManager.Self.SetMonterPic(
							mSoldierBtnAy[i*5+j],
							aID ,
							true,
							true,
							0,
							0,
							GManData.mPlayer.EItemAy[ESubIdx-1].ID   ,
							0,
							0,GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[i].DataAy[j]-1].Mark,
							GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[i].DataAy[j]-1].Mark2,0));
					}
					else if(EIdx != 0 &&ESubIdx == 0)
					{
						yield return MGameSys.Self.StartCoroutine(TSoldierPicManager.Self.SetMonterPic(
							mSoldierBtnAy[i*5+j],
							aID ,
							true,
							true,
							0,
							GManData.mPlayer.EItemAy[EIdx-1].ID,
							0,
							0,
							0,GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[i].DataAy[j]-1].Mark,
							GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[i].DataAy[j]-1].Mark2,0));
					}
					else
					{
						yield return MGameSys.Self.StartCoroutine(TSoldierPicManager.Self.SetMonterPic(
							mSoldierBtnAy[i*5+j],
							aID ,
							true,
							true,
							0,
							GManData.mPlayer.EItemAy[EIdx-1].ID,
							GManData.mPlayer.EItemAy[ESubIdx-1].ID ,
							0,
							0,GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[i].DataAy[j]-1].Mark,
							GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[i].DataAy[j]-1].Mark2,0));
					}
					// The level label is set only for filled slots, after their picture has
					// loaded.
					UILabel aLabel = GetComponent<UILabel>(mSoldierBtnAy[i*5+j],"SoldierFrame_1/LV" );
					aLabel.gameObject.LocalPostion(new Vector3(-8.058197f, -34.01585f,-100));
					aLabel.color = new Color(1,1f,0);
					aLabel.text = "LV"+aLv;
				}
			}
		}
		
		// SetTeamBtn runs again after all pictures load so the active frame and leader skill text
		// match mNowShowTeamIdx.
		SetTeamBtn(mNowShowTeamIdx);
	}
	
	private IEnumerator ShowUI()
	{
		// Soldier pictures are finished before the names and button layout, so the screen is not
		// shown half filled.
		yield return MGameSys.DoStartCoroutine(SetSoldier());
		
		// YY stages (IDs 30000–39999) read their names from the YY war table; every other ID uses
		// the normal war table.
		if(TFileWar.sNowWarID >= 30000 && TFileWar.sNowWarID < 40000)		//YY
		{
			TFileYYWarDataC aYYWarData = TFileYYWar.Self.mWar.FindData(TFileWar.sNowWarID);
			mMainWarName.text = TUITextManager.Self.GetUIText(aYYWarData.MNAID).ToHtmlColor("#000000");  //關卡名字
			mSecondWarName.text = TUITextManager.Self.GetUIText(aYYWarData.SNAID).ToHtmlColor("#000000");	//關卡名稱
		}
		else
		{
			TFileWarDataC aWarData = TFileWar.Self.mWar.FindData(TFileWar.sNowWarID);
			mMainWarName.text = TUITextManager.Self.GetUIText(aWarData.MWNID).ToHtmlColor("#000000");  //關卡名字
			mSecondWarName.text = TUITextManager.Self.GetUIText(aWarData.SWNID).ToHtmlColor("#000000");	//關卡名稱
		}
		
		// The object is turned off while it is moved back to mOrinPos and its buttons are laid
		// out, then turned on again.
		gameObject.SetActive(false);	
		gameObject.LocalPostion(mOrinPos);
		ButtonPosAdjustment();		
		gameObject.SetActive(true);							
		
		// The back button is tied to this object and to WarConfirmToFriendHelp.
		TMainUIManger.Self.BackBtn("WarConfirmToFriendHelp",this.gameObject,TUITextManager.Self.GetUIText(10172));
		
		// The tutorial step moves on only after a 0.7 second wait.
		yield return new WaitForSeconds(0.7f);
		
		if(GMark.Is(GManData.mPlayer.GameMark ,1) == false)
			MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.Lobby_WaitToBattleStep_7;

	}
		
	//buildFriiend
	public IEnumerator SetFriendSoldier(TFMonsterInfoData iData)
	{
		// Unlike the team slots, the friend's equipment IDs are passed directly with no zero
		// check, from EDataAy[0] and Equip2.
		yield return MGameSys.Self.StartCoroutine(TSoldierPicManager.Self.SetMonterPic(
							mFriendSoldierBtn,
							iData.FMonster.ID ,
							true,
							true,
							0,
							iData.FMonster.EDataAy[0].ID ,
							iData.FMonster.Equip2.ID  ,
							0,
							0,
							iData.FMonster.Mark,
							iData.FMonster.Mark2,0));
		
		UILabel aLabel = GetComponent<UILabel>(mFriendSoldierBtn,"SoldierFrame_1/LV"  );
		aLabel.gameObject.LocalPostion(new Vector3(-8.058197f, -34.01585f,-100));
		aLabel.color = new Color(1,1f,0);
		aLabel.text = "LV"+iData.FMonster.LV;
		
		// Stores the chosen friend so later war code can read it from GManData.
		GManData.mHelpFriendSoldier = iData;
		
		TFileMonsterDataC aData = TFileMonster.Self.mMonster.FindData(iData.FMonster.ID);
		// Starts with the monster's base leader skill LK; the awakened skill replaces it when the
		// rule below holds.
		ushort aLDSkill = aData.LK;
		if(TAwakeSkill.Self.mData.IsHave(iData.FMonster.ID))
		{
			TAwakeSkillData aAwakeData = TAwakeSkill.Self.mData.FindData(iData.FMonster.ID);
			
			// The awakened skill is used when its AwakeNum is nonzero and the three bonuses reach
			// it: bonuses 3+2+1=6 against AwakeNum 5 pick Skill[1].SkillID.
			if(aAwakeData.Skill[1].AwakeNum != 0 &&
				iData.FMonster.AtkBonus + iData.FMonster.HpBonus + iData.FMonster.RhpBonus >= aAwakeData.Skill[1].AwakeNum)
			{
				aLDSkill = (ushort)aAwakeData.Skill[1].SkillID;
			}
		}
		
		TFileSkillDataC aSkillData = TFileSkill.Self.mSkill.FindData(aLDSkill);
		// Skill ID 0 means no leader skill, so text 10223 is shown in place of both the name and
		// the description.
		if(aLDSkill != 0)
		{
			mFriendSkillName.text = "  " + TUITextManager.Self.GetUIText(aSkillData.NameID).ToHtmlColor("#FFFF66ff");	
			// English and Korean text wraps at 60 characters, and every other language at 50.
			if(CSystem.cLanguage == "EN" || CSystem.cLanguage == "KR")
				mFSillInfo.text = TUITextManager.Self.GetUIText(aSkillData.DPTID).ToNewline(60);	
			else
				mFSillInfo.text = TUITextManager.Self.GetUIText(aSkillData.DPTID).ToNewline(50);	
		}
		else
		{
			mFriendSkillName.text = "  "+ TUITextManager.Self.GetUIText(10223).ToHtmlColor("#FFFF66ff");	
			mFSillInfo.text = TUITextManager.Self.GetUIText(10223);	
		}
	}
	
	// **Team*********
	private void ChangeTeamEvent(GameObject iObj)
	{
		// Clicking the page already shown does nothing. Otherwise only the display and
		// mNowShowTeamIdx change, and nothing is sent to the server.
		int aIndex = iObj.GetComponent<MItem>().mIdx;
		
		if(aIndex == mNowShowTeamIdx)
			return;
		
		SetTeamBtn(aIndex);
		mNowShowTeamIdx = (byte)aIndex;
	}
		
	/// <summary>
	/// Shows the page at iIndex, greys out and hides the other four, and then shows the leader
	/// skill of that team's slot 0.
	/// </summary>
	private void SetTeamBtn(int iIndex) 
	{
		// The chosen frame is turned on before the loop, and the loop turns off only the others,
		// so it stays on.
		mTeamFrameAy[iIndex].SetActive(true);
		
		for(int i=0 ;  i<mTeamBtnAy.Length ; i++)
		{
			 if(i == iIndex)
			 {
					mBtnGroundAy[i].color = new Color(1f,1f,1f,1f);
					mBtnGroundAy[i].depth = 5;		
					mBtnGroundAy[i].spriteName = "PageBtn2";	
			 }
			 else
			 {
					mTeamFrameAy[i].SetActive(false);
					mBtnGroundAy[i].color = new Color(0.47058824f,0.47058824f,0.47058824f,1.0f);
					mBtnGroundAy[i].depth = -1;
					mBtnGroundAy[i].spriteName = "PageBtn";
			 }
		}	
		// If the leader slot is empty, the method returns here and the skill texts keep whatever
		// they showed before.
		if(GManData.mPlayer.TeamDataAy[iIndex].DataAy[0]-1 < 0)	
			return;
		TSaveItem aLeader = GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[iIndex].DataAy[0]-1];
		TFileMonsterDataC aData = TFileMonster.Self.mMonster.FindData(aLeader.ID);

		// Same leader-skill rule as SetFriendSoldier: the awakened skill replaces LK once the
		// summed bonuses reach a nonzero AwakeNum.
		ushort aLDSkill = aData.LK;
		if(TAwakeSkill.Self.mData.IsHave(aLeader.ID))
		{
			TAwakeSkillData aAwakeData = TAwakeSkill.Self.mData.FindData(aLeader.ID);
			
			if(aAwakeData.Skill[1].AwakeNum != 0 &&
				aLeader.AtkBonus + aLeader.HpBonus + aLeader.RhpBonus >= aAwakeData.Skill[1].AwakeNum)
			{
				aLDSkill = (ushort)aAwakeData.Skill[1].SkillID;
			}
		}
		
		TFileSkillDataC aSkillData = TFileSkill.Self.mSkill.FindData(aLDSkill);
		if(aLDSkill != 0)
		{
			mMySkillName.text = TUITextManager.Self.GetUIText(aSkillData.NameID).ToHtmlColor("#FFFF66ff");
			if(CSystem.cLanguage == "EN" || CSystem.cLanguage == "KR")
				mMSkillInfo.text = TUITextManager.Self.GetUIText(aSkillData.DPTID).ToNewline(60);	
			else
				mMSkillInfo.text = TUITextManager.Self.GetUIText(aSkillData.DPTID).ToNewline(50);	
		}
		else
		{
			mMySkillName.text = (TUITextManager.Self.GetUIText(10223)).ToHtmlColor("#FFFF66ff");
			mMSkillInfo.text = TUITextManager.Self.GetUIText(10223);
		}
		// After the sprite changes, the panel of the first page background is refreshed when it
		// has one.
		if(mBtnGroundAy[0].panel != null)
			mBtnGroundAy[0].panel.Refresh();	
	}
	
	/// <summary>
	/// Closes the screen and gives the main menu its buttons back.
	/// </summary>
	public override void UnShow()
	{
		TMainUIManger.Self.mUI.mIsSTABtn = true;
		
		TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
		TMainUIManger.Self.mUI.SwitchAllBtn(true);
		
		// The base hide runs before a possible team change message.
		base.UnShow();	
			
		if(mNowShowTeamIdx != GManData.mPlayer.FightTeamIDX)
		{	
			GMsgSoliderItem.Send_ChangeTeam_Msg( mNowShowTeamIdx);		//遊戲事件還原
		}
	}
	
	//不送server
	public void ChangeTeamShowIdxData()
	{
		// Applies the shown team to the local player data through GManData.ChangeTeam.
		GManData.ChangeTeam(mNowShowTeamIdx);
	}
	
	public void ResetData()
	{
		// Shows the team the player fights with; Init calls this before its first SetTeamBtn.
		mNowShowTeamIdx = GManData.mPlayer.FightTeamIDX;	
	}
	
	/// <summary>
	/// Leaves for the game. It calls base.UnShow, not this class's UnShow, so no team change
	/// message is sent here and the main buttons are not switched back on.
	/// </summary>
	public void ToGameProcess()
	{
		TMainUIManger.Self.mUI.mIsSTABtn = true;
		base.UnShow();
		
		TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
		MNpcManager.Self.Visible(true);
		TMainUIManger.Self.mUI.RetrunBack(TMainUIManger.Self.mUI.gameObject, "ToGame");
	}
	
	/// <summary>
	/// Starts the clear-stage flow. Stage types WKD 1 and 7 enter the stage at once with auto-clear
	/// marked; every other type checks the cooldown and then shows the round picker.
	/// </summary>
	public void ClearStageBtnEvent()
	{
		TFileMissonBonusTimeC aData = TFileMBonusTime.Self.mData.FindData(TFileWar.sNowWarID); 
		PuzzleConst.BuyNormalWarClear = false;
		PuzzleConst.BuyNormalWarClearRound= 1;
		string aStr;
		
		byte aWKD = TFileWar.Self.mWar.FindData(TFileWar.sNowWarID).WKD;
		// WKD 1 and 7 need player level 40 or more, and the matching progress ID (NFID or SFID)
		// must be beyond the current war ID.
		if(aWKD == 1 || aWKD == 7)
		{
			if(GManData.mPlayer.LV < 40)
			{
				aStr = string.Format(TUITextManager.Self.GetUIText(200480), 40);
				MInfoBox.Self.ShowMessage(aStr,string.Empty,null);
				return;
			}
			if(aWKD == 1 && GManData.mPlayer.NFID <= TFileWar.sNowWarID)
			{
				aStr = TUITextManager.Self.GetUIText(200481);
				MInfoBox.Self.ShowMessage(aStr,string.Empty,null);
				return;
			}
			if(aWKD == 7 && GManData.mPlayer.SFID <= TFileWar.sNowWarID)
			{
				aStr = TUITextManager.Self.GetUIText(200481);
				MInfoBox.Self.ShowMessage(aStr,string.Empty,null);
				return;
			}
			
			// As in OkBtnEvent, a different shown team sends only the team change, but the war ID
			// is still stored as the auto-clear stage before returning.
			if(mNowShowTeamIdx != GManData.mPlayer.FightTeamIDX)
			{
				if(GMsgWar.CheckEleChange(TFileWar.sNowWarID) ==false)
					return;				
				mIsGoWar = true;
				GMsgSoliderItem.Send_ChangeTeam_Msg(mNowShowTeamIdx);
				// PvEAutoClearStage is set after the send call on both paths; a nonzero value
				// marks the stage to be auto-cleared.
				PuzzleConst.PvEAutoClearStage = TFileWar.sNowWarID;
				return;
			}
			else
			{
				if(TFileWar.sNowWarID >= 30000  && TFileWar.sNowWarID < 40000)		//YY
				{
					GMsgWar.Send_IntoYYWar_Msg( TFileWar.sNowWarID ,false);
				}
				else
				{
					GMsgWar.Send_IntoNormalWar_Msg( TFileWar.sNowWarID ,false);
				}			
			}
			PuzzleConst.PvEAutoClearStage = TFileWar.sNowWarID;
		}
		else
		{
			// Works out the remaining cooldown in whole minutes, rounded up: 125 seconds left
			// gives 125/60 = 2, and the remainder 5 adds one, so 3.
			if(PuzzleConst.ClearStageTime >Time.time)
			{
				GManData.mPlayer.VipClearStageCD = (byte)((PuzzleConst.ClearStageTime - Time.time)/60);
				
				if( (PuzzleConst.ClearStageTime - Time.time)%60 >0)
				{
					GManData.mPlayer.VipClearStageCD  += 1;
				}
			}
			else
			{
				GManData.mPlayer.VipClearStageCD = 0;
			}
			
			// While a cooldown remains, a two-button box is shown with BuyClearStageCD as its
			// confirm action, and the round picker is not opened.
			if(GManData.mPlayer.VipClearStageCD > 0)
			{
				aStr = string.Format(TUITextManager.Self.GetUIText(200464) , 
														 GManData.mPlayer.VipClearStageCD,
														 GManData.mPlayer.VipClearStageCD);
				TInfoBoxData aIData = new TInfoBoxData(	eBoxType.TwoBtn,
												TUITextManager.Self.GetUIText(10191),
												TUITextManager.Self.GetUIText(100002),
												string.Empty ,
												aStr,
												new TOnEvent(BuyClearStageCD),null ,true,true,true );
				
				MInfoBox.Self.ShowBox(aIData);
				return;
			}
			
			// With no cooldown left, the round picker replaces the clear and second OK buttons.
			SetRoundBtnVisible();
			//該屬性賦予失能
			PuzzleConst.PvEAutoClearStage = 0;
		}
		
	}
		
	/// <summary>
	/// The check stops the byte at 255 so it does not wrap back to 0.
	/// </summary>
	public void AddRoundBtnEvent()
	{
		if(mClearRound < 255) mClearRound +=1;
		if(mClearRound >=255)
		{
			mClearRound = 255;
		}
		
		// The label is fetched by path each time, so it always reflects the current mClearRound.
		TextMesh aLabbel = GetComponent<TextMesh>(this,"mOkRoundBtn/Word");
		TDynamicTextManager.Self.AddFont(aLabbel);
		string aStr = string.Format(TUITextManager.Self.GetUIText(200570),                                                   mClearRound);
		aLabbel.text = aStr;
	}
	
	/// <summary>
	/// Going below 1 round leaves the picker: at 1, one press gives 0, and ButtonPosAdjustment
	/// brings back the normal buttons without updating the label.
	/// </summary>
	public void DecRoundBtnEvent()
	{
		mClearRound -=1;
		if(mClearRound <= 0)
		{
			ButtonPosAdjustment();
			return;
		}
		
		TextMesh aLabbel = GetComponent<TextMesh>(this,"mOkRoundBtn/Word");
		TDynamicTextManager.Self.AddFont(aLabbel);
		string aStr = string.Format(TUITextManager.Self.GetUIText(200570),                                                   mClearRound);
		aLabbel.text = aStr;
	}
	
	/// <summary>
	/// Confirms the round count after checking daily use, bag space and fight power, then enters
	/// the stage or queues the team change.
	/// </summary>
	public void OkRoundBtnEvent()
	{
		string aStr;
		// A count of 0 is rejected, which covers the state DecRoundBtnEvent leaves.
		if(mClearRound < 1)
			return;
		TFileMissonBonusTimeC aMissionFile = TFileMBonusTime.Self.mData.FindData (TFileWar.sNowWarID);
		// UseIDX is a 1-based index into BPSAy: a used count of 3 plus 2 rounds against MUseNum 4
		// gives 5 > 4, so it is rejected.
		if(GManData.mPlayer.BPSAy[aMissionFile.UseIDX - 1].Count + mClearRound > aMissionFile.MUseNum)
		{
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200590),string.Empty,null);
			return;
		}
		
		// Expected new items are WAN+1 per round, times the rounds, and 10 is taken off once if
		// the total reaches 10: WAN 4 and 3 rounds gives 15, then 5.
		int aCnt = 	(TFileWar.Self.mWar.FindData(TFileWar.sNowWarID).WAN + 1)*mClearRound;
		if(aCnt >= 10)
		{
			aCnt = aCnt - 10;
		}
		
		// If the bag would go over mMaxItemNum, text 200571 is shown with the item count and the
		// method returns.
		if(GManData.mNowItemNum + aCnt > GManData.mMaxItemNum)
		{
			aStr = string.Format(TUITextManager.Self.GetUIText(200571),aCnt);
			MInfoBox.Self.ShowMessage(aStr,string.Empty,null);
			return;
		}
		bool aIsPowerSat = false;
		
		//戰力
		int aFightPower = GetPvETeamFightPower(mNowShowTeamIdx, -1);
		// If the team's fight power meets the stage's FightPower, the group-level check is
		// skipped; otherwise CheckClearCondition must pass.
		if(aFightPower >= aMissionFile.FightPower)
			aIsPowerSat = true;
		if(aIsPowerSat == false)
		{
			if(!CheckClearCondition())
				return;
		}
		
		// With a different shown team, only the team change is sent, and the purchase flag and
		// round count are stored in PuzzleConst for later.
		if(mNowShowTeamIdx != GManData.mPlayer.FightTeamIDX)
		{
			mIsGoWar = true;
			GMsgSoliderItem.Send_ChangeTeam_Msg(mNowShowTeamIdx);
			PuzzleConst.BuyNormalWarClear = true;
			PuzzleConst.BuyNormalWarClearRound= mClearRound;
			
			return;
		}
		
		// A single round uses the normal or YY entry message with its flag set to true; more
		// rounds use the auto message, which is sent for YY stages too.
		if(mClearRound == 1)
		{
			if(TFileWar.sNowWarID >= 30000  && TFileWar.sNowWarID < 40000)		//YY
			{
				GMsgWar.Send_IntoYYWar_Msg( TFileWar.sNowWarID ,true);
			}
			else
			{ 
				GMsgWar.Send_IntoNormalWar_Msg( TFileWar.sNowWarID ,true);
			}			
		}
		else
		{
			GMsgWar.Send_IntoNormalWarAuto_Msg(TFileWar.sNowWarID,mClearRound);
		}
		
	}
	
	
	/// <summary>
	/// Opens the round picker. Every visit starts at 1 round, and any pending purchased round count
	/// is cleared.
	/// </summary>
	private void SetRoundBtnVisible()
	{		
		mClearRound = 1;
		PuzzleConst.BuyNormalWarClearRound = 0;
		
		mOkBtn_2.gameObject.SetActive(false);
		mClearStageBtn.gameObject.SetActive(false);
		
		mAddRoundBtn.gameObject.SetActive(true);
		mDecRoundBtn.gameObject.SetActive(true);
		mOkRoundBtn.gameObject.SetActive(true);
		
		TextMesh aLabbel = GetComponent<TextMesh>(this,"mOkRoundBtn/Word");
		TDynamicTextManager.Self.AddFont(aLabbel);
		string aStr = string.Format(TUITextManager.Self.GetUIText(200570),                                                   mClearRound);
		aLabbel.text = aStr;
	}
	
	/// <summary>
	/// Sets the standard bottom-row layout for the current stage and always hides the three round
	/// buttons, so it also closes the picker.
	/// </summary>
	private void ButtonPosAdjustment()
	{
		PuzzleConst.VipBuyClearStage = false;
		TFileMissonBonusTimeC aMissionFile = TFileMBonusTime.Self.mData.FindData(TFileWar.sNowWarID); 
		byte aWKD = TFileWar.Self.mWar.FindData(TFileWar.sNowWarID).WKD;
		// WKD 1 and 7 show the clear button with text 200479 next to the second OK button.
		if(aWKD == 1 || aWKD == 7 )
		{
			TextMesh aNormalLabbel = GetComponent<TextMesh>(this,"mClearStageBtn/Word");
			TDynamicTextManager.Self.AddFont(aNormalLabbel);
			aNormalLabbel.text = TUITextManager.Self.GetUIText(200479).ToHtmlColor("#FFFF99");
			
			mClearStageBtn.gameObject.SetActive(true);
			mOkBtn_2.gameObject.SetActive(true);
			
			mOkBtn.gameObject.SetActive(false);
		
			mClearStageBtn.LocalPostion (new Vector3(-151.1036f,  -462.2668f, -25.60163f));
			mOkBtn_2.LocalPostion (new Vector3(105.348f,  -462.2668f, -25.60163f));
			mOkBtn.LocalPostion (new Vector3(-26.85417f,  -462.2668f, -25.60163f));
		}
		else
		{
			TextMesh aLabbel = GetComponent<TextMesh>(this,"mClearStageBtn/Word");
			TDynamicTextManager.Self.AddFont(aLabbel);
			aLabbel.text = TUITextManager.Self.GetUIText(200435).ToHtmlColor("#FFFF99");			
			
			// For other stage types, a bonus-time Group of 0 shows only the plain OK button, and a
			// nonzero Group shows the clear and second OK buttons. Positions are the same in both
			// cases.
			if(aMissionFile.Group == 0)
			{
				mClearStageBtn.gameObject.SetActive(false);
				mOkBtn_2.gameObject.SetActive(false);
				mOkBtn.gameObject.SetActive(true);
		
				mClearStageBtn.LocalPostion (new Vector3(-151.1036f,  -462.2668f, -25.60163f));
				mOkBtn_2.LocalPostion (new Vector3(105.348f,  -462.2668f, -25.60163f));
				mOkBtn.LocalPostion (new Vector3(-26.85417f,  -462.2668f, -25.60163f));
			}
			else
			{
				
				mClearStageBtn.gameObject.SetActive(true);
				mOkBtn_2.gameObject.SetActive(true);
				
				mOkBtn.gameObject.SetActive(false);
		
				mClearStageBtn.LocalPostion (new Vector3(-151.1036f,  -462.2668f, -25.60163f));
				mOkBtn_2.LocalPostion (new Vector3(105.348f,  -462.2668f, -25.60163f));
				mOkBtn.LocalPostion (new Vector3(-26.85417f,  -462.2668f, -25.60163f));
			}
		}
		
		mAddRoundBtn.gameObject.SetActive(false);
		mDecRoundBtn.gameObject.SetActive(false);
		mOkRoundBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// The diamond cost equals the remaining cooldown minutes, so 3 minutes needs at least 3
	/// diamonds.
	/// </summary>
	private void BuyClearStageCD()
	{
		if(GManData.mPlayer.KeepData.Diamond < GManData.mPlayer.VipClearStageCD)
		{
		   MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200044),TUITextManager.Self.GetUIText(100009),null);
		   return;
		}
		
		// Sends store code 11 with the minute count as the amount.
		GMsgStore.Send_StoreBuy_Msg(11, Convert.ToDouble( Convert.ToInt32(GManData.mPlayer.VipClearStageCD)));
	}
	
	/// <summary>
	/// True only if the player has reached the stage's group level. Missing clear data, a Group
	/// outside the array, or a zero Group or GroupLv return false with no message.
	/// </summary>
	bool CheckClearCondition()
	{
		string aStr;
		TFileMissonBonusTimeC aMissionFile = TFileMBonusTime.Self.mData.FindData (TFileWar.sNowWarID);
		if(GManData.mPlayer.ClearStageAy == null)
			return false;
		if(aMissionFile.Group > GManData.mPlayer.ClearStageAy.Length)
			return false;
		if(aMissionFile.Group == 0 || aMissionFile.GroupLv == 0)
			return false;
		
		// Group is 1-based, so Group 2 is compared with ClearStageAy[1].
		if(aMissionFile.GroupLv > GManData.mPlayer.ClearStageAy[aMissionFile.Group - 1])
		{
			aStr = TUITextManager.Self.GetUIText(200463);
			MInfoBox.Self.ShowMessage(aStr,string.Empty,null);
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Totals attack, heal and HP for a team and turns them into one fight-power value. iIndex -1
	/// covers all slots, 0 to 4 covers one slot, and 5 uses the puzzle's sixth pet button.
	/// </summary>
	public static int GetPvETeamFightPower(byte iTeamIdx , float iIndex=-1)
	{
		int atk , heal , hp , atkTotal;
		atk = heal = hp = atkTotal = 0;
		int[] elementAtkAry = new int[8];
		//Atk Heal Hp 戰力
		
		
		byte aStart = 0,aEnd = 0;
		// The float index is cast to byte for a single slot; -1 selects slot 0 through the last
		// slot.
		if(iIndex == -1)
		{
			aStart = 0;
			aEnd = (byte)(GManData.mPlayer.TeamDataAy[iTeamIdx].DataAy.Length-1);
		}
		else
		{
			aStart = (byte)iIndex;
			aEnd = (byte)iIndex;
		}
		
		// For 5 the range test fails, so no team slot is read and only the pet block below sets
		// the stats.
		if(iIndex >= -1 && iIndex <=4)
		{	
			for(int j=aStart ; j <= aEnd ;j++)
			{
				if(GManData.mPlayer.TeamDataAy[iTeamIdx].DataAy[j] != 0)
				{
					// Team slot values are 1-based ItemAy indexes, and 0 means the slot is
					// skipped.
					TSaveItem bItem = GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[iTeamIdx].DataAy[j]-1];
					TFileMonsterDataC aSoldierData = TFileMonster.Self.mMonster.FindData(bItem.ID);
					// EquipAy[1] adds to HP, EquipAy[2] to heal and EquipAy[0] to attack, each as
					// a 1-based EItemAy index.
					int aHpCC = Puzzle.CalcStats(aSoldierData.HP,aSoldierData.MHP,aSoldierData.HPM,bItem.Lv,aSoldierData.MLV,bItem.Mark,bItem.HpBonus,0);
					
					if(bItem.EquipAy[1] != 0)
					{
						TSaveEItem bEItem = GManData.mPlayer.EItemAy[bItem.EquipAy[1] - 1];
						TFileEquipDataC aEquipData = TEquip.Self.mData.FindData(bEItem.ID);
						TWeaponRefineStatusAdd aStatus = TWeaponRefineData.Self.mWeaponRefineData.FindData(bEItem.AddLv);
					    aHpCC += Puzzle.CalcToolStats(aEquipData,aStatus,bEItem);
					}					
							
					int aHealCC = Puzzle.CalcStats(aSoldierData.REB,aSoldierData.MRE,aSoldierData.REM,bItem.Lv,aSoldierData.MLV,bItem.Mark,bItem.RhpBonus,2);
					if(bItem.EquipAy[2] != 0)
					{
						TSaveEItem bEItem = GManData.mPlayer.EItemAy[bItem.EquipAy[2] - 1];
						TFileEquipDataC aEquipData = TEquip.Self.mData.FindData(bEItem.ID);
						TWeaponRefineStatusAdd aStatus = TWeaponRefineData.Self.mWeaponRefineData.FindData(bEItem.AddLv);
					    aHealCC += Puzzle.CalcToolStats(aEquipData,aStatus,bEItem);
					}											
					
					int aAtkCC = Puzzle.CalcStats(aSoldierData.ATB,aSoldierData.MAT,aSoldierData.ATM,bItem.Lv,aSoldierData.MLV,bItem.Mark,bItem.AtkBonus,1);
					// Attack is also split by element: the soldier's EME and the weapon's Status
					// each index the 8-entry array.
					elementAtkAry[aSoldierData.EME]+= aAtkCC;
					atkTotal += aAtkCC;
					
					if(bItem.EquipAy[0] != 0)
					{
						TSaveEItem bEItem = GManData.mPlayer.EItemAy[bItem.EquipAy[0] - 1];
						TFileEquipDataC aEquipData = TEquip.Self.mData.FindData(bEItem.ID);
						TWeaponRefineStatusAdd aStatus = TWeaponRefineData.Self.mWeaponRefineData.FindData(bEItem.AddLv);
						int aAtkEC = Puzzle.CalcToolStats(aEquipData,aStatus,bEItem);
						elementAtkAry[aEquipData.Status]+= aAtkEC;
						atkTotal += aAtkEC;
					}
					
					// atkTotal is already a running total, so atk is assigned here while heal and hp
					// are added up.
					atk = atkTotal;
					heal += aHealCC;
					hp += aHpCC;
				}
			}
		}
		
		// The pet button's stats replace the totals completely, with attack as main plus sub
		// attack.
		if(iIndex == 5)
		{
			atk = Puzzle.Self.mPetBtn[5].mAtk +Puzzle.Self.mPetBtn[5].mSubAtk;
			heal = Puzzle.Self.mPetBtn[5].mHeal;
			hp = Puzzle.Self.mPetBtn[5].mHp;
		}
		
		// GManData.GetFightPower merges the three totals into the value compared with the stage's
		// FightPower.
		return GManData.GetFightPower(atk,heal,hp);
	}
}

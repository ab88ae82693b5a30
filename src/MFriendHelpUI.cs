/*
 * Builds a scrollable list of up to 30 helper entries shown before a battle, and lets the player
 * pick one for the fight. Init runs once: it clones one template row into 30 rows and caches each
 * row's labels and picture holder in parallel arrays. Show starts ShowProcess, which fills the
 * static sShowData list using one of three coroutines: a single newbie entry, YY help slots, or
 * strangers padded with NPCs followed by friends. SetContent then draws row i from sShowData[i]. A
 * click stores the row index in sFriendSelectedIdx and opens soldier info, and confirming passes
 * that entry to the war confirm screen. Init must run before Show, and SetYYHelp must run before
 * Show for YY battles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MFriendHelpUI : MBaseUI
{
    /// <summary>
    /// Number of rows Init builds; every per-row array has this length. SetContent indexes the
    /// arrays by sShowData index, and SetPVEDataFinish fills at most 3 + 27 = 30 entries.
    /// </summary>
    const int cItemMaxNum = 30;

    /// <summary>
    /// Index into sShowData, not a count of shown rows, so rows skipped for an ID of 0 do not shift
    /// it.
    /// </summary>
    public static int sFriendSelectedIdx;                                       //選擇加入戰鬥的好友
    /// <summary>
    /// Static list behind the rows; each Set...Finish coroutine clears and refills it before
    /// calling SetContent, and ItemEvent and FriendHelpToWarConfirm read it by index afterwards.
    /// </summary>
    public static List<TFMonsterInfoData> sShowData;
    /// <summary>
    /// Player level at the last rank-player request; ResetBtnEvent compares it with the current
    /// level to decide whether to request again.
    /// </summary>
    public static int sNowLv;
    List<TFMonsterInfoData> mFriendData;
    //-----------------UI變數-----------------//
    UIPanel mPanel;
    UIDraggablePanel mDragFrame;
    UIGrid mGridControl;
    /// <summary>
    /// Row 0 is the scene's Frame/Frame2 object and rows 1 to 29 are clones of it; each MItem's
    /// mIdx equals its array index.
    /// </summary>
    MItem[] mItemAy;
    UIDragPanelContents[] mDragItemAy;

    GameObject mSoldierFrame;
    /// <summary>
    /// Per-row "Soldier" child into which SetContent draws the helper's picture.
    /// </summary>
    GameObject[] mSolderFrameAy;
    UIFilledSprite[] mMarkPicAy;
    TextMesh[] mPlayerNameAy;
    TextMesh[] mPlayerTitleAy;
    TextMesh[] mPointWordAy;
    TextMesh[] mRankWordAy;
    UISprite[] mBarAy;
    /// <summary>
    /// Chooses the data source in ShowProcess, the label layout in SetContent, the cost checks in
    /// ItemEvent and the screen FriendHelpToSecondWar returns to.
    /// </summary>
    eWarKind mWarKind;
    /// <summary>
    /// One entry per YY help slot, set by SetYYHelp and read by SetYYWarDataFinish.
    /// </summary>
    TYYWarHelpDataC[] mYYHelpAy;
    /// <summary>
    /// Upper bound on the drag frame's local y for Update; SetContent derives it from the list
    /// length.
    /// </summary>
    float mRangeLimit;
    UIButtonMessage mResetBtn;
    TextMesh mPassStageContent;
    UIButtonMessage mPassStageEvent;
    GameObject mPassStagePlayerPic;
    /// <summary>
    /// Level given to every NPC padding entry built by SetNpcData.
    /// </summary>
    byte mNpcLv = 1;
    /// <summary>
    /// Monster IDs that SetNpcData chooses from at random.
    /// </summary>
    int[] mNpcIDAy = new int[] { 2, 6, 10, 21, 25, 29,
                                     41, 42, 43, 44, 45, 46,
                                     51, 52, 55, 56, 59, 60 };
    ushort[] mSolierIDAy = new ushort[] { 1, 2, 3, 4, 5 };
    ushort[] mWeaponIDAy = new ushort[] { 1, 2, 3, 4, 5 };




    //--------------- Unity內部API --------------//
    public MFriendHelpUI()
    {

    }

    /// <summary>
    /// 每禎執行
    /// </summary>
    public void Update()
    {
        if (mItemAy == null) return;
        // Row visibility is only re-evaluated while the drag frame's local y lies between 167.507
        // (where SetContent resets it) and mRangeLimit; outside that range rows keep their last
        // state.
        if (mDragFrame.transform.localPosition.y < 167.507f) return;
        if (mDragFrame.transform.localPosition.y > mRangeLimit) return;
        for (int aCount = 0; aCount < cItemMaxNum; aCount++)
        {
            // A row shows only when its world y lies within the band and it is enabled. SetContent
            // enables only filled rows, so empty rows stay hidden even when they are inside the
            // band.
            if (mItemAy[aCount].transform.position.y <= 0.6189875f &&
                mItemAy[aCount].transform.position.y >= -0.869942f &&
                mItemAy[aCount].enabled == true)
            {
                mItemAy[aCount].gameObject.SetActive(true);
            }
            else
            {
                mItemAy[aCount].gameObject.SetActive(false);
            }
        }
    }



    //--------------------- API -------------------//
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        mWarKind = eWarKind.Other;

        mPointWordAy = new TextMesh[cItemMaxNum];
        // Row 0's point and rank labels are fetched by full path here; the clones fetch theirs
        // later by relative path, and SetContent rewrites every row's text anyway.
        mPointWordAy[0] = this.GetComponent<TextMesh>("Frame/Frame2/Word_2");
        TDynamicTextManager.Self.AddFont(mPointWordAy[0]);
        mPointWordAy[0].text = (TUITextManager.Self.GetUIText(200138) + ":").ToHtmlColor("#66ff00");
        mRankWordAy = new TextMesh[cItemMaxNum];
        mRankWordAy[0] = this.GetComponent<TextMesh>("Frame/Frame2/Word_3");
        TDynamicTextManager.Self.AddFont(mRankWordAy[0]);
        mRankWordAy[0].text = (TUITextManager.Self.GetUIText(200139) + ":").ToHtmlColor("#66ffFF");


        mFriendData = new List<TFMonsterInfoData>();
        sShowData = new List<TFMonsterInfoData>();

        // Quality level 0 gets alpha clipping on the list panel; any other level gets soft
        // clipping.
        if (QualitySettings.GetQualityLevel() == 0)
            this.GetComponent<UIPanel>("Frame").clipping = UIDrawCall.Clipping.AlphaClip;
        else
            this.GetComponent<UIPanel>("Frame").clipping = UIDrawCall.Clipping.SoftClip;
        mPanel = this.GetComponent<UIPanel>("Frame");
        mDragFrame = this.GetComponent<UIDraggablePanel>("Frame");
        mGridControl = this.GetComponent<UIGrid>("Frame");
        // Clicking the template row sends ItemEvent to this object with the clicked row; the
        // collider is resized to 650 by 130 to cover the row.
        UIButtonMessage aCB = this.AddComponent<UIButtonMessage>("Frame/Frame2");
        aCB.trigger = UIButtonMessage.Trigger.OnClick;
        aCB.target = this.gameObject;
        aCB.functionName = "ItemEvent";
        aCB.GetComponent<BoxCollider>().size = new Vector3(650, 130, 1);

        mPlayerTitleAy = new TextMesh[cItemMaxNum];
        mPlayerNameAy = new TextMesh[cItemMaxNum];

        mMarkPicAy = new UIFilledSprite[cItemMaxNum];
        mSolderFrameAy = new GameObject[cItemMaxNum];
        mItemAy = new MItem[cItemMaxNum];
        mDragItemAy = new UIDragPanelContents[cItemMaxNum];
        mBarAy = new UISprite[cItemMaxNum];
        mItemAy[0] = this.AddComponent<MItem>("Frame/Frame2");
        mDragItemAy[0] = mItemAy[0].GetComponent<UIDragPanelContents>();
        mItemAy[0].mIdx = 0;
        // The Soldier holder is created on the template before cloning, because each clone looks
        // it up by the name "Soldier" further down.
        mSolderFrameAy[0] = new GameObject("Soldier");
        mItemAy[0].AddChild(mSolderFrameAy[0]);
        mSolderFrameAy[0].LocalScale(new Vector3(0.9f, 0.9f, 1f));
        mSolderFrameAy[0].LocalPostion(new Vector3(-230.3765f, -8.37106f, 0f));
        mMarkPicAy[0] = mItemAy[0].GetComponent<UIFilledSprite>("Mark");
        mBarAy[0] = mItemAy[0].GetComponent<UISprite>("WoodFrame");
        mPlayerTitleAy[0] = mItemAy[0].GetComponent<TextMesh>("Word_1");
        mPlayerTitleAy[0].characterSize = 8;
        mPlayerTitleAy[0].fontSize = 30;
        mPlayerNameAy[0] = mItemAy[0].GetComponent<TextMesh>("Word_PlayerName");
        mPlayerNameAy[0].characterSize = 8f;
        mPlayerNameAy[0].fontSize = 30;
        TDynamicTextManager.Self.AddFont(mPlayerTitleAy[0]);
        TDynamicTextManager.Self.AddFont(mPlayerNameAy[0]);

        // Rows 1 to 29 are parented under the drag frame at the origin; SetContent later moves
        // them to their list positions.
        for (int i = 1; i < cItemMaxNum; i++)
        {
            GameObject aClone;
            aClone = GBuild.BuildGameObject(mItemAy[0].gameObject);
            mItemAy[i] = aClone.GetComponent<MItem>();
            mItemAy[i].gameObject.name = mItemAy[0].name + i.ToString();
            mItemAy[i].mIdx = i;
            mDragItemAy[i] = mItemAy[i].GetComponent<UIDragPanelContents>();
            mDragFrame.AddChild(mItemAy[i].gameObject);
            mItemAy[i].LocalScale(Vector3.one);
            mItemAy[i].LocalPostion(Vector3.zero);
            mSolderFrameAy[i] = mItemAy[i].FindChild("Soldier").gameObject;
            mMarkPicAy[i] = mItemAy[i].GetComponent<UIFilledSprite>("Mark");

            mPlayerTitleAy[i] = mItemAy[i].GetComponent<TextMesh>("Word_1");
            mPlayerTitleAy[i].characterSize = 8;
            mPlayerTitleAy[i].fontSize = 30;
            mPlayerNameAy[i] = mItemAy[i].GetComponent<TextMesh>("Word_PlayerName");
            mPlayerNameAy[i].characterSize = 8f;
            mPlayerNameAy[i].fontSize = 30;
            TDynamicTextManager.Self.AddFont(mPlayerTitleAy[i]);
            TDynamicTextManager.Self.AddFont(mPlayerNameAy[i]);
            mPointWordAy[i] = mItemAy[i].GetComponent<TextMesh>("Word_2");
            mRankWordAy[i] = mItemAy[i].GetComponent<TextMesh>("Word_3");
            mBarAy[i] = mItemAy[i].GetComponent<UISprite>("WoodFrame");
        }
        // The pass-stage panel is built here: a click target, a title, a content text and a
        // picture holder placed at the same offset as the row soldier holders.
        mPassStageEvent = this.AddComponent<UIButtonMessage>("Frame/Frame");
        mPassStageEvent.trigger = UIButtonMessage.Trigger.OnClick;
        mPassStageEvent.target = this.gameObject;
        mPassStageEvent.functionName = "PassStageEvent";
        var aTextMesh = this.GetComponent<TextMesh>("Frame/Frame/Word_Title");
        TDynamicTextManager.Self.AddFont(aTextMesh);
        aTextMesh.text = TUITextManager.Self.GetUIText(201048).ToHtmlColor("#000000");
        mPassStageContent = this.GetComponent<TextMesh>("Frame/Frame/Word");
        TDynamicTextManager.Self.AddFont(mPassStageContent);
        mPassStageContent.gameObject.LocalPostion(new Vector3(-167.5381f, -37.8068f, 7.522749f));
        mPassStagePlayerPic = new GameObject("PassStagePlayerPic");
        mPassStagePlayerPic.transform.parent = mPassStageEvent.transform;
        mPassStagePlayerPic.LocalScale(new Vector3(0.9f, 0.9f, 1f));
        mPassStagePlayerPic.LocalPostion(new Vector3(-230.3765f, -8.37106f, 0f));

        // The grid is repositioned while the object is active; the object then stays hidden until
        // Show.
        gameObject.SetActive(true);
        mGridControl.Reposition();
        gameObject.SetActive(false);
    }


    /// <summary>
    /// 釋放
    /// </summary>
    public void Free()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Registers this screen as the current UI before showing it, which rebuilds the list.
    /// </summary>
    public void SecondWarToFriendHelp()
    {
        TMainUIManger.Self.mUI.mNowUI = this;
        Show();
    }

    /// <summary>
    /// The money amount is the cost of YY slots 0 to 3, which ItemEvent checks and SetContent
    /// displays.
    /// </summary>
    public void SetYYHelp(TYYWarHelpDataC[] iHelpAy, int iMoney)
    {
        mYYHelpAy = iHelpAy;
        mWarKind = eWarKind.YY;
        mYYNeedMoney = iMoney;
    }

    public void SetFriendHelp()
    {
        mWarKind = eWarKind.Other;
    }

    public void SetLubuHelp()
    {
        mWarKind = eWarKind.Lubu;
    }



    /// <summary>
    /// Closes the soldier info popup if it is open, then hides this list and reactivates the Lubu
    /// or second-war screen according to mWarKind, registering a return path for it.
    /// </summary>
    public void FriendHelpToSecondWar()
    {
        if (TSoldierInfoManager.Self.mUI.gameObject.activeSelf)
        {
            TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
            TSoldierInfoManager.Self.mUI.UnShow();
        }
        UnShow();
        if (mWarKind == eWarKind.Lubu)
        {
            TLubuWarManager.Self.mUI.gameObject.SetActive(true);
            TCityManager.Self.mUI.gameObject.SetActive(true);
            TMainUIManger.Self.mUI.RetrunBack(TLubuWarManager.Self.mUI.gameObject, "FreindHelpToLubuWar");
        }
        else
        {
            TSecondWarManager.Self.mUI.gameObject.SetActive(true);
            TMainUIManger.Self.mUI.RetrunBack(TSecondWarManager.Self.mUI.gameObject, "FreindHelpToSecondWar");
        }
    }

    /// <summary>
    /// Closes the soldier info popup and its black frame first, so neither stays over the lobby.
    /// </summary>
    public void FriendHelpToLobby()
    {
        if (TSoldierInfoManager.Self.mUI.gameObject.activeSelf)
        {
            TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
            TSoldierInfoManager.Self.mUI.UnShow();
        }
        TMainUIManger.Self.mUI.ToLobby();
    }
    /// <summary>
    /// 角色選擇按鈕
    /// </summary>
    void ItemEvent(GameObject iObj)
    {
        // When mark 1 is not set in the player's game marks, the new-user guide step is set before
        // anything else happens.
        if (!GMark.Is(GManData.mPlayer.GameMark, 1))
        {
            MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.Lobby_WaitToBattleStep_3;
        }
        var aItem = iObj.GetComponent<MItem>();
        // In YY mode, rows 0 to 3 cost mYYNeedMoney and later rows cost diamonds. For example,
        // holding 500 money against a cost of 800 shows message 200116 and returns without
        // selecting. For diamond rows, a cost of 0 or less means the use limit has been reached.
        if (mWarKind == eWarKind.YY)
        {
            if (aItem.mIdx < 4)
            {
                if (GManData.mPlayer.Money < mYYNeedMoney)
                {
                    Debug.Log("金錢不足");
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200116), string.Empty, null);
                    return;
                }
            }
            else
            {
                int aDimodCount = GManData.BuyYYHelpNeedDimond();
                if (aDimodCount <= 0)
                {
                    Debug.Log("精英援軍使用次數達上限");
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200188), string.Empty, null);
                    return ;
                }
                else if (GManData.mPlayer.KeepData.Diamond < aDimodCount)
                {
                    Debug.Log("寶石不足使用精英援軍");
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200189), string.Empty, null);
                    return;
                }
            }
        }
        // The index is stored before soldier info opens, because that popup's choose button calls
        // FriendHelpToWarConfirm, and that method reads sShowData[sFriendSelectedIdx].
        TMainUIManger.Self.mUI.mBlackFrame.SetActive(true);
        sFriendSelectedIdx = aItem.mIdx;
        MGameSys.Self.StartCoroutine(TSoldierInfoManager.Self.mUI.SetSoldierInfo(
            sShowData[aItem.mIdx].FMonster, sShowData[aItem.mIdx].Friend.Name, MSoldierInfoUI.SoldierInfoMode.ThreeButton, false));
        TSoldierInfoManager.Self.mUI.Show();
        TSoldierInfoManager.Self.mUI.SetChooseBtnEvent(this.gameObject,  "FriendHelpToWarConfirm");
        TWarConfirmManager.Self.mUI.gameObject.SetActive(true);
        // When mark 1 is set, the selected entry is also handed to MAddFriendUI.
        if (GMark.Is(GManData.mPlayer.GameMark, 1))
        {
            MAddFriendUI.sMonsterData = sShowData[sFriendSelectedIdx];
        }

    }

    public void FriendHelpToSoldierInfoList()
    {
        TSoldierInfoListManager.Self.mUI.gameObject.SetActive(true);
        UnShow();
        TMainUIManger.Self.mUI.RetrunBack(TSoldierInfoListManager.Self.mUI.gameObject, "FriendHelpToSoldierInfoList");
    }

    /// <summary>
    /// Re-registers the back and reset buttons and calls base.Show directly, so the list reappears
    /// without rebuilding sShowData.
    /// </summary>
    public void SoldierInfoListToFriendHelp()
    {
        TMainUIManger.Self.BackBtn("FriendHelpToSecondWar", gameObject, TUITextManager.Self.GetUIText(10170),
                                                        "ResetBtnEvent", this.gameObject, TUITextManager.Self.GetUIText(10222),0);
        base.Show();
    }

    /// <summary>
    /// 到選擇編隊畫面
    /// </summary>
    public void FriendHelpToWarConfirm()
    {
        // Uses the same guide-step rule as ItemEvent.
        if (!GMark.Is(GManData.mPlayer.GameMark, 1))
        {
            MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.Lobby_WaitToBattleStep_3;
        }
        TWarConfirmManager.Self.mUI.gameObject.SetActive(true);
        if (TSoldierInfoManager.Self.mUI.gameObject.activeSelf)
        {
            TSoldierInfoManager.Self.mUI.UnShow();
        }
        UnShow();
        // sShowData must still hold the list the click was made against, because the selection is
        // only an index into it.
        MGameSys.Self.StartCoroutine(TWarConfirmManager.Self.mUI.SetFriendSoldier(sShowData[sFriendSelectedIdx]));
        TMainUIManger.Self.mUI.RetrunBack(TWarConfirmManager.Self.mUI.gameObject, "FriendHelpToWarConfirm");

    }

    /// <summary>
    /// 顯示
    /// </summary>
    public override void Show()
    {
        // Shows asynchronously: base.Show runs at the end of ShowProcess, after the data and rows
        // have been built.
        MGameSys.DoStartCoroutine(ShowProcess());
    }

    /// <summary>
    /// 設定好友UI內容
    /// </summary>
    IEnumerator SetContent()
    {
        // The connection overlay stays open for the whole build and is closed near the end of this
        // method.
        TConnectManager.Self.Open(true);
        int aStageIndex = 0;
        // A non-zero stage index makes room for the pass-stage panel by moving every row down 140
        // units and showing the panel.
        if (mWarKind == eWarKind.Lubu)
        {
            aStageIndex = TLubuWarManager.Self.mUI.StageIndex;
        }
        else
        {
            aStageIndex = TSecondWarManager.Self.mUI.StageIndex;
        }
        // All 30 rows are hidden and disabled first, so rows left over from a previous, longer
        // list do not stay visible.
        for (int i = 0; i < mItemAy.Length; i++)
        {
            mItemAy[i].gameObject.SetActive(false);
            mItemAy[i].enabled = false;
        }

        int aLen = sShowData.Count;

        int aCount = 0;
        // For example, 8 entries give 173 + 130 * 3 = 563; 3 entries give -87, which is below
        // 167.507, so Update then never toggles rows.
        mRangeLimit = 173 + 130 * (aLen - 5);
        for (int i = 0; i < aLen; i++)
        {
            // An entry with monster ID 0 leaves its row hidden and does not advance aCount, so the
            // next shown row closes the gap. Row i still maps to sShowData[i], so clicks resolve
            // to the right entry.
            if (sShowData[i].FMonster.ID == 0) continue;
            var aData = TFileMonster.Self.mMonster.FindData(sShowData[i].FMonster.ID);
            // Waits for each picture to finish before filling the row's text; the first equipment
            // ID is passed, and the last argument is the sum of the HP, attack and RHP bonuses.
            yield return MGameSys.Self.StartCoroutine(TSoldierPicManager.Self.SetMonterPic(mSolderFrameAy[i], aData.ID, true, true,
                                                       sShowData[i].FMonster.LV,
                                                       sShowData[i].FMonster.EDataAy[0].ID,
                                                       sShowData[i].FMonster.Equip2.ID,
                                                       sShowData[i].FMonster.FWP,
                                                       sShowData[i].FMonster.EMK,
                                                       sShowData[i].FMonster.Mark,
                                                       sShowData[i].FMonster.Mark2,
                                                       sShowData[i].FMonster.HpBonus + sShowData[i].FMonster.AtkBonus + sShowData[i].FMonster.RhpBonus));

            var aPanel = mSolderFrameAy[i].GetComponent<UIPanel>("SoldierFrame_1");
            Destroy(aPanel);

            // The mark sprite is picked by using the monster's EME as an index into
            // CSystem.mMarkEMEAy.
            mMarkPicAy[i].spriteName = CSystem.mMarkEMEAy[(int)aData.EME];
            string aStr = string.Empty;
            string aPointStr = string.Empty;
            string aRankStr = string.Empty;
            mPointWordAy[i].gameObject.SetActive(true);
            mBarAy[i].spriteName = "BigBtn";
            // Outside YY mode, rows 0 to 2 (the strangers or NPCs placed first by
            // SetPVEDataFinish) get title 200020 and 5 points; later rows (friends) get title
            // 200021 and points that depend on the time since the friend's LastUT.
            if (mWarKind != eWarKind.YY)
            {
                if (i < 3)
                {
                    aStr = TUITextManager.Self.GetUIText(200020);
                    aPointStr = "5".ToHtmlColor("#66ff00");
                }
                else
                {
                    aStr = TUITextManager.Self.GetUIText(200021);
                    // Matches the entry to the player's friend list by ManID. If no friend
                    // matches, aPointStr stays empty and only the label shows.
                    for (int j = 0; j < GManData.mPlayer.FriendAy.Length; j++)
                    {
                        if (GManData.mPlayer.FriendAy[j].ManID == sShowData[i].Friend.ManID)
                        {
                            System.TimeSpan aTime = GManData.mSeverTime.DotNETDateTime - GManData.mPlayer.FriendAy[j].LastUT.DotNETDateTime;
                            // Under 1 hour gives 0 points, 1 to 11 hours gives 10, 11 to 21 hours
                            // gives 15, and 21 or more hours gives 20; for example, 15 hours gives
                            // "15".
                            if (aTime.TotalHours >= 1 && aTime.TotalHours < 11)
                            {
                                aPointStr = "10".ToHtmlColor("#66ff00");
                            }
                            else if (aTime.TotalHours >= 11 && aTime.TotalHours < 21)
                            {
                                aPointStr = "15".ToHtmlColor("#66ff00");
                            }
                            else if (aTime.TotalHours >= 21)
                            {
                                aPointStr = "20".ToHtmlColor("#66ff00");
                            }
                            else
                            {
                                aPointStr = "0".ToHtmlColor("#66ff00");
                            }
                            break;
                        }
                    }
                }
                aRankStr = sShowData[i].Friend.LV.ToString().ToHtmlColor("#66ffFF");
                mRankWordAy[i].gameObject.LocalPostion(new Vector3(150.6254f, 28.9886f, 7.522978f));
                mRankWordAy[i].text = (TUITextManager.Self.GetUIText(200139) + ":").ToHtmlColor("#66ffFF") + aRankStr;
                mPointWordAy[i].text = (TUITextManager.Self.GetUIText(200138) + ":").ToHtmlColor("#66ff00") + aPointStr;
                mPlayerTitleAy[i].text = aStr.ToHtmlColor();
                mRankWordAy[i].gameObject.SetActive(true);
            }
            else
            {
                // The rank label is hidden by default in YY mode and is shown again only for
                // diamond rows whose cost is above 0.
                mRankWordAy[i].gameObject.SetActive(false);
                mRankWordAy[i].text = (TUITextManager.Self.GetUIText(200183) + ":").ToHtmlColor("#66ffFF");
                // Slots 0 to 3 show title 200180 and the money cost set by SetYYHelp.
                if (i < 4)
                {
                    aStr = TUITextManager.Self.GetUIText(200180);
                    mPlayerTitleAy[i].text = aStr.ToHtmlColor();
                    aPointStr = mYYNeedMoney.GetMoneyStr().ToHtmlColor("#66ff00");
                    mPointWordAy[i].text = ((TUITextManager.Self.GetUIText(200182) + ":").ToHtmlColor("#66ff00")) + aPointStr;
                }
                else
                {
                    // Slots from 4 up get the BigBtn2 bar and a red title. When a diamond cost
                    // exists, the rank label moves into the row and shows uses against the VIP
                    // limit from GetHelpNum; otherwise text 200184 replaces the cost.
                    mBarAy[i].spriteName = "BigBtn2";
                    aStr = TUITextManager.Self.GetUIText(200181);
                    mPlayerTitleAy[i].text = aStr.ToHtmlColor("#ff0000");
                    int aDimodCount = GManData.BuyYYHelpNeedDimond();
                    if (aDimodCount > 0)
                    {
                        aPointStr = aDimodCount.GetMoneyStr().ToHtmlColor("#66ff00");
                        mPointWordAy[i].text = ((TUITextManager.Self.GetUIText(200183) + ":").ToHtmlColor("#66ff00")) + aPointStr;
                        aRankStr = GetHelpNum().ToHtmlColor("#66ffFF");
                        mRankWordAy[i].gameObject.LocalPostion(new Vector3(-26.48257f, -13.54459f, 7.522978f));
                        mRankWordAy[i].text = ((TUITextManager.Self.GetUIText(200355) + ":").ToHtmlColor("#66ffFF")) + aRankStr;
                        mRankWordAy[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        mPointWordAy[i].text = (TUITextManager.Self.GetUIText(200184).ToHtmlColor("#66ff00"));
                    }
                }
            }
            string aName = sShowData[i].Friend.Name;
            mPlayerNameAy[i].text = aName.ToHtmlColor();

            mItemAy[i].gameObject.SetActive(true);
            mItemAy[i].enabled = true;

            // aCount counts shown rows and rows are spaced 130 units apart. For example, the third
            // shown row (aCount 2) sits at y -400 with the pass-stage panel and at -260 without
            // it.
            if (aStageIndex != 0)
            {
                mItemAy[i].LocalPostion(new Vector3(0, -140 - (140-10) * aCount, 0));
            }
            else
            {
                mItemAy[i].LocalPostion(new Vector3(0, 0 - (140-10) * aCount, 0));
            }
            aCount++;
        }

        if (aStageIndex != 0)
        {
            string aStr;
            // Missing team data, or a first team with 0 fight power, hides the picture and shows
            // text 201079; PassStageEvent applies the same test to ignore clicks.
            if (GManData.mPassStagePlayerData.TeamDataAy == null || GManData.mPassStagePlayerData.TeamDataAy[0].FightPower == 0)
            {
                mPassStagePlayerPic.SetActive(false);
                aStr = TUITextManager.Self.GetUIText(201079);
            }
            else
            {
                var aSoldierData = GManData.mPassStagePlayerData.TeamDataAy[0].MDataAy[0];
                
                    // Draws the first soldier of the first team; the second mark is passed as 0,
                    // unlike the list rows.
                    yield return MGameSys.Self.StartCoroutine(TSoldierPicManager.Self.SetMonterPic(mPassStagePlayerPic,
                                                                                    (int)aSoldierData.ID, true, true,
                                                                                    aSoldierData.LV,
                                                                                    aSoldierData.EquipAy[0].ID,
                                                                                    aSoldierData.Equip2nd.ID,
                                                                                    aSoldierData.FWP,
                                                                                    aSoldierData.EMK,
                                                                                    aSoldierData.Mark,
                                                                                (byte)0,
                                                                                aSoldierData.AtkBonus + aSoldierData.HpBonus + aSoldierData.RhpBonus));
              
                aStr = string.Format(TUITextManager.Self.GetUIText(201049), GManData.mPassStagePlayerData.TeamDataAy[0].PlayerName.ToHtmlColor("#FFFF00"));
                mPassStagePlayerPic.SetActive(true);
            }
            mPassStageContent.text = aStr;
            mPassStageEvent.gameObject.SetActive(true);
        }
        else
        {
            mPassStageEvent.gameObject.SetActive(false);
        }

        // Resets the scroll position to 167.507, the lower bound Update checks, and resets the
        // clip range, so every rebuild starts at the top.
        mDragFrame.gameObject.LocalPostion(new Vector3(mDragFrame.transform.localPosition.x, 167.507f, mDragFrame.transform.localPosition.z));
        mPanel.clipRange = new Vector4(0, -220, 650, 590);
        // Dragging is on only when the list can overflow: 4 or more entries with the pass-stage
        // panel, 5 or more without. aLen also counts entries skipped for an ID of 0.
        if (aStageIndex != 0)
        {
            if (aLen >= 4)
                mDragFrame.enabled = true;
            else
                mDragFrame.enabled = false;
        }
        else
        {
            if (aLen >= 5)
                mDragFrame.enabled = true;
            else
                mDragFrame.enabled = false;
        }
        TConnectManager.Self.Close();
        // For players still in the guide, the next step depends on MNewUserGuide.WarStepTmp.
        if (!GMark.Is(GManData.mPlayer.GameMark, 1))
        {
            if (MNewUserGuide.Self.WarStepTmp == 0)
            {
                MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.Lobby_WaitToBattleStep_5_1;
            }
            else
            {
                MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.Lobby_WaitToBattleStep_5_2;
            }
        }
    }



    /// <summary>
    /// 設定NPC資料
    /// </summary>
    void SetNpcData(int iCount)
    {
        // Adds iCount NPC entries named with text 200019. Random.Range with int bounds excludes
        // the upper bound, so the index stays inside mNpcIDAy; the same monster can repeat.
        for (int i = 0; i < iCount; i++)
        {
            TFMonsterInfoData aData = new TFMonsterInfoData(true);
            aData.Friend = new TFightFriendData(0, TUITextManager.Self.GetUIText(200019), 1);
            int aNpcMonsterID = Random.Range(0, mNpcIDAy.Length);
            aData.FMonster = new TFMonsterData(mNpcIDAy[aNpcMonsterID], mNpcLv, 0, 0, 0,0,0,0,0);
            sShowData.Add(aData);
        }
    }

    void SetFriendData()
    {
        int aCount = 0;
        // With 27 or fewer friends, all of them are added in order. With more, 27 distinct ones
        // are drawn at random by removing each pick from a copy; for example, 40 friends leave 13
        // out.
        if (27 >= GManData.mFriendData.Count)                                                                //扣除營救NPC，及玩家3人  
        {
            aCount = GManData.mFriendData.Count;
            for (int i = 0; i < aCount; i++)
            {
                sShowData.Add(GManData.mFriendData[i]);
            }
        }
        else
        {
            aCount = 27;
            List<TFMonsterInfoData> aDataAy = new List<TFMonsterInfoData>();
            TFMonsterInfoData[] aInfoAy = GManData.mFriendData.ToArray();
            for (int i = 0; i < aInfoAy.Length; i++)
            {
                aDataAy.Add(aInfoAy[i]);
            }
            for (int i = 0; i < aCount; i++)
            {
                int aFriendIdx = Random.Range(0, aDataAy.Count);
                sShowData.Add(aDataAy[aFriendIdx]);
                aDataAy.RemoveAt(aFriendIdx);
            }
        }
    }


    //初始資料設定
    public IEnumerator SetPVEDataForNewbie()
    {
        // Builds the single fixed entry for players still in the guide: monster 63 at level 1,
        // named with text 23033, with all three equipment slots given the zeroed EData values.
        sShowData.Clear();
        TFMonsterInfoData aData = new TFMonsterInfoData();
        aData.Friend.LV = 1;
        aData.Friend.Name = TUITextManager.Self.GetUIText(23033);
        aData.FMonster.ID = 63;
        aData.FMonster.LV = 1;
        aData.FMonster.FWP = 0;
        aData.FMonster.EMK = 0;
        aData.FMonster.Mark = 0;
        TFMonsterEquipData EData = new TFMonsterEquipData();
        EData.ID = 0;
        EData.SLv = 0;
        EData.AddLv = 0;
        EData.Mark = 0;
        aData.FMonster.EDataAy = new TFMonsterEquipData[3];
        aData.FMonster.EDataAy[0] = EData;
        aData.FMonster.EDataAy[1] = EData;
        aData.FMonster.EDataAy[2] = EData;
        sShowData.Add(aData);
        yield return MGameSys.Self.StartCoroutine(SetContent());
    }

    /// <summary>
    /// Cost of YY slots 0 to 3, set by SetYYHelp.
    /// </summary>
    int mYYNeedMoney;
    public IEnumerator SetYYWarDataFinish()
    {
        // Builds one entry per slot, and Friend.ManID holds the slot index.
        sShowData.Clear();
        for (int i = 0; i < mYYHelpAy.Length; i++)
        {
            TFMonsterInfoData aData = new TFMonsterInfoData(true);
            // A slot with MID 0 keeps monster ID 0, so SetContent leaves its row hidden while
            // later slots keep their indices.
            if (mYYHelpAy[i].MID == 0)
            {
                aData.Friend.ManID = (uint)i;
                aData.FMonster.ID = mYYHelpAy[i].MID;
                sShowData.Add(aData);
            }
            else
            {
                var aMData = TFileMonster.Self.mMonster.FindData(mYYHelpAy[i].MID);
                aData.Friend.ManID = (uint)i;
                // The helper's display name comes from the monster's NameID text, and the entry's
                // level from the slot's MLV.
                aData.Friend.Name = TUITextManager.Self.GetUIText(aMData.NameID);
                aData.Friend.LV = 1;
                aData.FMonster.EDataAy = new TFMonsterEquipData[3];
                aData.FMonster.ID = mYYHelpAy[i].MID;
                aData.FMonster.LV = mYYHelpAy[i].MLV;
                sShowData.Add(aData);
            }
        }
        yield return MGameSys.Self.StartCoroutine(SetContent());
    }

    public IEnumerator SetPVEDataFinish()
    {
        sShowData.Clear();
        // With 3 or fewer strangers, all of them are added. Otherwise up to 3 are taken starting
        // at mRandenIdx, which persists between calls, so each reset moves on through the list.
        if (GManData.mStrangerData.Count <= 3)
        {
            for (int i = 0; i < GManData.mStrangerData.Count; i++)
            {
                sShowData.Add(GManData.mStrangerData[i]);            //Add進來免得之後造成reference問題
            }
        }
        else
        {
            List<TFMonsterInfoData> aData = new List<TFMonsterInfoData>();
            TFMonsterInfoData[] aStrangerAy = GManData.mStrangerData.ToArray();
            for (int i = 0; i < aStrangerAy.Length; i++)
            {
                aData.Add(aStrangerAy[i]);
            }
            for (int i = 0; i < 3; i++)
            {
                // Running past the end wraps the index to 0 and sets mResetFlag, so the next
                // ResetBtnEvent asks for rank players again.
                if (aData.Count <= mRandenIdx)
                {
                    mRandenIdx = 0;
                    mResetFlag = true;
                }
                // A skipped entry still uses up one of the 3 loop passes, so fewer than 3
                // strangers can be added; SetNpcData then fills up to 3.
                if (aData[mRandenIdx].Friend.ManID == 0)                                //略過ID為0的資料(可能為System Mail傳入的NPC) 
                    { mRandenIdx++; continue; }
                sShowData.Add(aData[mRandenIdx]);							
                aData.RemoveAt(mRandenIdx);
                mRandenIdx++;
            }
        }
        if (sShowData.Count < 3)
        {
            SetNpcData(3 - sShowData.Count);
        }
        SetFriendData();
        
        yield return MGameSys.Self.StartCoroutine(SetContent());
        // Clears the flag ResetBtnEvent sets, so the reset button works again only after the list
        // has been rebuilt.
        mRebuilding = false;
    }

    IEnumerator ShowProcess()
    {
        // Players still in the guide get the newbie entry, YY battles get their slots with only a
        // back button, and all other battles get strangers and friends with the reset button.
        if (!GMark.Is(GManData.mPlayer.GameMark, 1))
        {
            yield return MGameSys.DoStartCoroutine(SetPVEDataForNewbie());
            TMainUIManger.Self.BackBtn("FriendHelpToSecondWar", gameObject, TUITextManager.Self.GetUIText(10170),
                                       "ResetBtnEvent", this.gameObject, TUITextManager.Self.GetUIText(10222),0);
        }
 
        else if (mWarKind == eWarKind.YY)
        {
            yield return MGameSys.DoStartCoroutine(SetYYWarDataFinish());
            TMainUIManger.Self.BackBtn("FriendHelpToSecondWar", gameObject, TUITextManager.Self.GetUIText(10170));
        }
        else
        {
            yield return MGameSys.DoStartCoroutine(SetPVEDataFinish());
            TMainUIManger.Self.BackBtn("FriendHelpToSecondWar", gameObject, TUITextManager.Self.GetUIText(10170),
                                                            "ResetBtnEvent", this.gameObject, TUITextManager.Self.GetUIText(10222),0);
        }
        base.Show();
    }

    bool mRebuilding = false;
    int mRandenIdx = 0;
    bool mResetFlag = false;
    void ResetBtnEvent()
    {
        // Presses are ignored while a rebuild is pending.
        if (mRebuilding) return;

        // Rank players are requested again only when the player's level has changed since the last
        // request or the stranger index has wrapped.
        if (MFriendHelpUI.sNowLv != GManData.mPlayer.LV || mResetFlag)
        {
            mResetFlag = false;
            MFriendHelpUI.sNowLv = GManData.mPlayer.LV;
            GMsgFriend.Send_GetRankPlayers_Msg(50);
        }
        GMsgCommon.Send_GetPlayerData_Msg(20);

        //要求好友資訊
        if (GManData.mPlayer.NowFNum > 0 && GManData.mFriendData.Count < GManData.mPlayer.NowFNum)
        {
            GMsgCommon.Send_GetPlayerData_Msg(5);
            this.mRebuilding = true;					
            return;
        }
        this.mRebuilding = true;
        //要求陌生人
        GMsgCommon.Send_GetPlayerData_Msg(3);
    }

    /// <summary>
    /// Returns "used/limit", with the limit chosen by VIP level: 0 gives 1, 1 gives 2, 2 gives 3, 3
    /// gives 5, 4 gives 10, 5 gives 15, 6 gives 20, 7 gives 25 and 8 or above gives 30. For
    /// example, 2 uses at VIP 4 gives "2/10"; a value matching no branch returns an empty string.
    /// </summary>
    string GetHelpNum()
    {
        if (GManData.mPlayer.KeepData.VIP == 0)
        {
            return GManData.mPlayer.YHSPNum.ToString() + "/1";
        }
        else if (GManData.mPlayer.KeepData.VIP == 1)
        {
            return GManData.mPlayer.YHSPNum.ToString() + "/2";
        }
        else if (GManData.mPlayer.KeepData.VIP == 2)
        {
            return GManData.mPlayer.YHSPNum.ToString() + "/3";
        }
        else if (GManData.mPlayer.KeepData.VIP == 3)
        {
            return GManData.mPlayer.YHSPNum.ToString() + "/5";
        }
        else if (GManData.mPlayer.KeepData.VIP == 4)
        {
            return GManData.mPlayer.YHSPNum.ToString() + "/10";
        }
        else if (GManData.mPlayer.KeepData.VIP == 5)
        {
            return GManData.mPlayer.YHSPNum.ToString() + "/15";
        }
        else if (GManData.mPlayer.KeepData.VIP == 6)
        {
            return GManData.mPlayer.YHSPNum.ToString() + "/20";
        }
        else if (GManData.mPlayer.KeepData.VIP == 7)
        {
            return GManData.mPlayer.YHSPNum.ToString() + "/25";
        }
        else if (GManData.mPlayer.KeepData.VIP >= 8)
        {
            return GManData.mPlayer.YHSPNum.ToString() + "/30";
        }
        return string.Empty;
    }

    void PassStageEvent()
    {
        if (GManData.mPassStagePlayerData.TeamDataAy == null || GManData.mPassStagePlayerData.TeamDataAy[0].FightPower == 0)
        {
            return;
        }
        // The pass-stage manager is built first when it does not exist yet, and its screen is
        // opened once it is ready.
        if (TPassStageManager.Self == null)
        {
            StartCoroutine(BuildPassStageUI());
        }
        else
        {
            OpenPassStageUI();
        }
    }

    public IEnumerator BuildPassStageUI()
    {
        TConnectManager.Self.Open(true);
        // Waits for TPassStageManager.Init to finish, so OpenPassStageUI can use
        // TPassStageManager.Self.
        yield return StartCoroutine(TPassStageManager.Init());
        TConnectManager.Self.Open(false);
        OpenPassStageUI();
    }

    /// <summary>
    /// Activates the pass-stage screen, hides this list and registers a return path back to it.
    /// </summary>
    public void OpenPassStageUI()
    {
        TPassStageManager.Self.mUI.gameObject.SetActive(true);
        UnShow();
        TMainUIManger.Self.mUI.RetrunBack(TPassStageManager.Self.mUI.gameObject, "FriendHelpToPassStage");
    }


}

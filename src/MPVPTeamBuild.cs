/*
 * Drives a team-building screen with three editable attack teams, a ten-slot DBattleTeam and a
 * five-slot friend team that is only displayed. Entry methods record where the screen was opened
 * from, then run coroutines that draw soldier pictures slot by slot and pick a tab. Each tab
 * handler sets mState, toggles the slot containers and calls SetContent to total cost, HP, heal,
 * element attack and fight power. Clicking a slot hands off to the soldier list, and
 * ChangeToMonster or ChangeTeamData then write the result into mTempPVPTeamAy or directly into the
 * player's DBattleTeam, raising dirty flags. On leaving, ChangeTeamFinish sends the changed teams,
 * while the Reset methods roll working data back; slot values throughout are item index plus one,
 * with 0 meaning empty.
 */
using System ;
using System . Collections ;
using System . Collections . Generic ;
using UnityEngine ;
using UnityEngine . SceneManagement ;
using PARK ;
using PailCSV ;

/// <summary>
/// Init must run once before any entry method, since every handler uses the buttons, labels, slot
/// objects and working arrays it creates.
/// </summary>
public class MPVPTeamBuild : MBaseUI
{
    /// <summary>
    /// Zero-based ItemAy index picked in the soldier list; ChangeToMonster stores it plus one, and
    /// any negative value is handled as no pick. MonsterChange resets it to -1 before each
    /// hand-off.
    /// </summary>
    public int mItemIdx;
    /// <summary>
    /// Page being edited. SetContent, MonsterChange, ChangeToMonster, TeamAllUnload and
    /// ChangeTeamData branch on it: PVPTeam edits mTempPVPTeamAy at mNowShowTeamIdx, DBattleTeam
    /// edits the player's DBattleTeam in place.
    /// </summary>
    public ePVPTeam mState;
    /// <summary>
    /// Set by the guild boss, soldier menu and friend-select entries;
    /// SoldierListToPVPTeamBuildShowUI reads it so a guild boss session comes back through
    /// GuildBossShowUI with its own layout.
    /// </summary>
    eFromUI mFromUI;

    //頁1
    TextMesh mPage1BtnWord;
    TextMesh mPage2BtnWord;
    TextMesh mPage3BtnWord;
    TextMesh mPage4BtnWord;
    UISprite mPage1BtnBg;
    UISprite mPage2BtnBg;
    UISprite mPage3BtnBg;
    UISprite mPage4BtnBg;
    /// <summary>
    /// Five per-slot cost labels on Page1. SetContent indexes them by slot only while mState is
    /// PVPTeam, so an attack team may hold at most five slots.
    /// </summary>
    TextMesh[] mPage1CosAy;

    //列表區塊
    TextMesh mFormationName;                            //陣型名稱
    TextMesh mFormationContent;                         //陣型內容
    TextMesh mAllCos;                                   //全部角色的花費
    TextMesh mHp;                                       //全體角色的血量
    TextMesh mHeart;                                    //恢復力
    TextMesh mRedAtk;                                   //紅色相屬攻擊
    TextMesh mBlueAtk;                                  //藍色相屬攻擊
    TextMesh mGreenAtk;                                 //綠色相屬攻擊
    TextMesh mBlackAtk;                                 //黑色相屬攻擊
    TextMesh mLightAtk;                                 //光屬性攻擊
    TextMesh mFightPower;                               //戰力表

    //Team
    GameObject[] mPVPTeamAy;
    /// <summary>
    /// Slot data for the three attack team containers; SoldierAy[j] of entry i is the object whose
    /// picture shows slot j of team i.
    /// </summary>
    TTeamData[] mPVPTeamDataAy;
    /// <summary>
    /// Holds the ten DBattleTeam slot objects of mDPVPSoldierAy, laid out by Init in two rows of
    /// five.
    /// </summary>
    GameObject mDPVPTeam;
    GameObject[] mDPVPSoldierAy;
    /// <summary>
    /// Holds the five friend slot objects; only Page3Event makes it visible.
    /// </summary>
    GameObject mFPVPTeam;
    GameObject[] mFPVPSoldierAy;

    /// <summary>
    /// Total cost from the last SetContent call. MonsterChange subtracts it from the cost limit, so
    /// the budget is only right for the page SetContent last ran on.
    /// </summary>
    int mAllLeaderCos;

    //頁籤
    UIButtonMessage mPage1Btn;
    UIButtonMessage mPage2Btn;
    UIButtonMessage mPage3Btn;
    UIButtonMessage mPage4Btn;
    GameObject mPage1Obj;
    GameObject mPage2Obj;
    GameObject mPage3Obj;

    //組合介面
    TextMesh mFormationWord;
    /// <summary>
    /// Moved between two heights by SetListFrame depending on the layout.
    /// </summary>
    GameObject mListFrameObj;
    GameObject mWhiteFrameObj;
    UIPanel mPanel;
    UIButtonMessage mStartWarBtn;
    public UIButtonMessage mStartAutoWarBtn;
    UIButtonMessage mQuickRaidBtn;
    /// <summary>
    /// Chosen by ButtonPosAdjustment and read by StartAutoWarEvent; with 0 the auto button does
    /// nothing.
    /// </summary>
    byte mStartWarKind;

    //換人
    int mSelectIdx;
    /// <summary>
    /// Dirty flag raised whenever a working attack team changes; ChangeTeamFinish clears it and
    /// then compares every team with the player's saved arrays.
    /// </summary>
    bool mIsPVPChangeData;
    /// <summary>
    /// Dirty flag for DBattleTeam, which is edited in place; when set, ChangeTeamFinish sends the
    /// whole array.
    /// </summary>
    bool mIsDBChangeData;
    /// <summary>
    /// Working copies of the three attack teams, built in Init from PvPTeam, PvPTeam2 and PvPTeam3
    /// and edited until ChangeTeamFinish sends them or ResetPVPTeamData replaces them.
    /// </summary>
    public TTeamDataType2[] mTempPVPTeamAy;
    /// <summary>
    /// Snapshot of DBattleTeam taken by ChangeDBTeamData when the screen is entered, copied back by
    /// ResetDBTeamData.
    /// </summary>
    ushort[] mTempDBTeam;

    /// <summary>
    /// True only while opened from friend selection: MonsterChange ignores slot clicks, the war
    /// buttons show, and the picture setters also draw the friend team.
    /// </summary>
    bool mIsGoWar;
    /// <summary>
    /// Note under the start button comparing fight power with the stage's required value;
    /// SetContent sets its text and tint each time it runs.
    /// </summary>
    TextMesh mEenmyFight;

    /// <summary>
    /// Set once every attack team and DBattleTeam has been drawn, so ShowUI and GuildBossShowUI do
    /// the full redraw only on first open.
    /// </summary>
    public bool mIsBuild;
    /// <summary>
    /// Attack team tab on display, 0 to 2. Page1Event_1 to Page1Event_3 set it, and
    /// ChangeTeamFinish sends it when it differs from PvPTeamIDX.
    /// </summary>
    public byte mNowShowTeamIdx;

    public enum eFromUI
    {
        GuildBoss,
        SoldierMenu,
        FriendSelect
    }

    /// <summary>
    /// Builds every button, label and slot object, then loads the three working teams and opens the
    /// tab PvPTeamIDX names. Order inside matters: later steps copy or look up objects made
    /// earlier, and SwitchBtn needs the working teams and mEenmyFight to exist.
    /// </summary>
    public void Init()
    {
        mIsBuild = false;
        mIsPVPChangeData = false;
        mIsDBChangeData = false;
        mIsGoWar = false;
        // OkBtn becomes the manual war button; on click UIButtonMessage calls StartWarEvent on
        // this object.
        mStartWarBtn = Extension.AddComponent<UIButtonMessage>(this, "OkBtn");
        mStartWarBtn.trigger = UIButtonMessage.Trigger.OnClick;
        mStartWarBtn.target = gameObject;
        mStartWarBtn.functionName = "StartWarEvent";
        Extension.LocalPostion(mStartWarBtn, new Vector3(181.4071f, -392.5404f, 106.6604f));
        Extension.LocalScale(Extension.FindChild(mStartWarBtn, "Background").gameObject, new Vector3(220f, 110f, 1f));
        mStartWarBtn.GetComponent<BoxCollider>().size = new Vector3(210, 100, 0);
        mStartWarBtn.GetComponent<UIButtonOffset>().enabled = false;

        TextMesh lPVPEnterWord = Extension.GetComponent<TextMesh>(this, "OkBtn/Word");
        TDynamicTextManager.Self.AddFont(lPVPEnterWord);
        lPVPEnterWord.text = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200243), "#FFFF99");
        Extension.LocalPostion(lPVPEnterWord.gameObject, new Vector3(31.88701f, -1.162234f, -19.86374f));

        // mEenmyFight is copied from the button word and parented under mStartWarBtn. The two
        // buttons later copied from mStartWarBtn carry their own mEenmyFight child, which the
        // lookups by that name in Init and ButtonPosAdjustment rely on.
        mEenmyFight = GBuild.BuildGameObject(lPVPEnterWord.gameObject).GetComponent<TextMesh>();
        mEenmyFight.gameObject.name = "mEenmyFight";
        Extension.AddChild(mStartWarBtn, mEenmyFight.gameObject);
        TDynamicTextManager.Self.AddFont(mEenmyFight);
        Extension.LocalPostion(mEenmyFight.gameObject, new Vector3(6.571323f, -30.91129f, -19.86374f));
        Extension.LocalScale(mEenmyFight.gameObject, new Vector3(1.0f, 1.0f, 1.0f));
        mEenmyFight.characterSize = 5.0f;



        TextMesh lDPVPEnemyWord = Extension.GetComponent<TextMesh>(this, "Page3/Word_Title_Friend");
        TDynamicTextManager.Self.AddFont(lDPVPEnemyWord);
        lDPVPEnemyWord.text = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200021), "#FFFF99");

        mPanel = GetComponent<UIPanel>();

        mListFrameObj = Extension.FindChild(this, "ListFrame").gameObject;
        mWhiteFrameObj = Extension.FindChild(this, "ListFrame/Frame/WhiteFrame_1_2").gameObject;
        mPage1Obj = Extension.FindChild(this, "Page1").gameObject;
        mPage2Obj = Extension.FindChild(this, "Page2").gameObject;
        mPage3Obj = Extension.FindChild(this, "Page3").gameObject;

        //頁籤
        mPage1Btn = Extension.AddComponent<UIButtonMessage>(this, "PageBtn_1");
        mPage1Btn.trigger = UIButtonMessage.Trigger.OnClick;
        mPage1Btn.target = gameObject;
        mPage1Btn.functionName = "Page1Event_1";
        mPage1Btn.GetComponent<UIButton>().enabled = false;

        mPage2Btn = Extension.AddComponent<UIButtonMessage>(this, "PageBtn_2");
        mPage2Btn.trigger = UIButtonMessage.Trigger.OnClick;
        mPage2Btn.target = gameObject;
        mPage2Btn.functionName = "Page1Event_2";
        mPage2Btn.GetComponent<UIButton>().enabled = false;

        mPage3Btn = Extension.AddComponent<UIButtonMessage>(this, "PageBtn_3");
        mPage3Btn.trigger = UIButtonMessage.Trigger.OnClick;
        mPage3Btn.target = gameObject;
        mPage3Btn.functionName = "Page1Event_3";
        mPage3Btn.GetComponent<UIButton>().enabled = false;

        mPage4Btn = Extension.AddComponent<UIButtonMessage>(this, "PageBtn_4");
        mPage4Btn.trigger = UIButtonMessage.Trigger.OnClick;
        mPage4Btn.target = gameObject;
        mPage4Btn.functionName = "Page2Event";
        mPage4Btn.GetComponent<UIButton>().enabled = false;

        mPage1BtnBg = Extension.GetComponent<UISprite>(this, "PageBtn_1/Background");
        mPage2BtnBg = Extension.GetComponent<UISprite>(this, "PageBtn_2/Background");
        mPage3BtnBg = Extension.GetComponent<UISprite>(this, "PageBtn_3/Background");
        mPage4BtnBg = Extension.GetComponent<UISprite>(this, "PageBtn_4/Background");

        mFightPower = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_Title_TeamSkillList");
        TDynamicTextManager.Self.AddFont(mFightPower);

        mAllCos = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_TotalCost_Num");
        TDynamicTextManager.Self.AddFont(mAllCos);

        mHp = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_TotalHp_Num");
        TDynamicTextManager.Self.AddFont(mHp);

        mHeart = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_Heart_Num");
        TDynamicTextManager.Self.AddFont(mHeart);

        mRedAtk = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_Fire_Num");
        TDynamicTextManager.Self.AddFont(mRedAtk);

        mBlueAtk = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_Water_Num");
        TDynamicTextManager.Self.AddFont(mBlueAtk);

        mGreenAtk = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_Green_Num");
        TDynamicTextManager.Self.AddFont(mGreenAtk);

        mBlackAtk = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_Dark_Num");
        TDynamicTextManager.Self.AddFont(mBlackAtk);

        mLightAtk = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_Light_Num");
        TDynamicTextManager.Self.AddFont(mLightAtk);

        mPage1BtnWord = Extension.GetComponent<TextMesh>(this, "PageBtn_1/Word");
        TDynamicTextManager.Self.AddFont(mPage1BtnWord);
        mPage1BtnWord.text = TUITextManager.Self.GetUIText(200216);
        mPage2BtnWord = Extension.GetComponent<TextMesh>(this, "PageBtn_2/Word");
        TDynamicTextManager.Self.AddFont(mPage2BtnWord);
        mPage2BtnWord.text = TUITextManager.Self.GetUIText(200725);
        mPage3BtnWord = Extension.GetComponent<TextMesh>(this, "PageBtn_3/Word");
        TDynamicTextManager.Self.AddFont(mPage3BtnWord);
        mPage3BtnWord.text = TUITextManager.Self.GetUIText(200726);
        mPage4BtnWord = Extension.GetComponent<TextMesh>(this, "PageBtn_4/Word");
        TDynamicTextManager.Self.AddFont(mPage4BtnWord);
        mPage4BtnWord.text = TUITextManager.Self.GetUIText(200217);

        // Cost labels start hidden; SetContent shows only those for filled slots on attack team
        // pages.
        mPage1CosAy = new TextMesh[5];
        for (int i = 0; i < 5; i++)
        {
            mPage1CosAy[i] = Extension.GetComponent<TextMesh>(this, "Page1/Word_Cost_" + (i + 1));
            TDynamicTextManager.Self.AddFont(mPage1CosAy[i]);
            mPage1CosAy[i].gameObject.SetActive(false);
        }
        TextMesh lLeader = Extension.GetComponent<TextMesh>(this, "Title/Word_Title_Leader");
        TDynamicTextManager.Self.AddFont(lLeader);
        lLeader.text = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200218), "#FFFF99");

        TextMesh lSolider = Extension.GetComponent<TextMesh>(this, "Title/Word_Title_Solider");
        TDynamicTextManager.Self.AddFont(lSolider);
        lSolider.text = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200205), "#FFFF99");

        TextMesh lCost = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_TotalCost");
        TDynamicTextManager.Self.AddFont(lCost);
        lCost.text = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200220) + ":", "#FFFF99");

        TextMesh lHP = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_TotalHp");
        TDynamicTextManager.Self.AddFont(lHP);
        lHP.text = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200221) + ":", "#FFFF99");

        mFormationWord = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_Title_LeaderSkill_1");
        TDynamicTextManager.Self.AddFont(mFormationWord);
        mFormationWord.text = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200222) + ":", "#99CC33");

        mFormationName = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_Title_LeaderSkill_2");
        TDynamicTextManager.Self.AddFont(mFormationName);
        Extension.LocalPostion(mFormationName.gameObject, new Vector3(-215.8235f, -262.1944f, -3.758286f));

        mFormationContent = Extension.GetComponent<TextMesh>(this, "ListFrame/Word_Info");
        TDynamicTextManager.Self.AddFont(mFormationContent);
        Extension.LocalPostion(mFormationContent.gameObject, new Vector3(-330.6171f, -302.5948f, -13.03033f));

        //角色部分
        mPVPTeamAy = new GameObject[3];
        mPVPTeamDataAy = new TTeamData[3];
        for (int i = 0; i < 3; i++)
        {
            mPVPTeamAy[i] = new GameObject("PVPTeam" + i);
            Extension.AddChild(this, mPVPTeamAy[i]);
            Extension.LocalScale(mPVPTeamAy[i], Vector3.one);
            Extension.LocalPostion(mPVPTeamAy[i], Vector3.zero);
            mPVPTeamDataAy[i] = new TTeamData(mPVPTeamAy[i]);

            for (int j = 0; j < mPVPTeamDataAy[i].SoldierAy.Length; j++)
            {
                BoxCollider tBoxCollider = mPVPTeamDataAy[i].SoldierAy[j].AddComponent<BoxCollider>();
                tBoxCollider.center = new Vector3(-2f, -10f, 0f);
                tBoxCollider.size = new Vector3(110f, 110f, 0f);
                UIButtonMessage tUIButtonMessage = mPVPTeamDataAy[i].SoldierAy[j].AddComponent<UIButtonMessage>();
                tUIButtonMessage.trigger = UIButtonMessage.Trigger.OnClick;
                tUIButtonMessage.target = gameObject;
                tUIButtonMessage.functionName = "MonsterChange";
            }
        }

        // Friend slots carry MItem indices 5 to 9, while the DBattleTeam slots below carry 0 to 9.
        // Both send MonsterChange, which returns at once while mIsGoWar is set, so friend slots
        // never start an edit.
        mFPVPTeam = new GameObject("FPVPTeam");
        Extension.AddChild(this, mFPVPTeam);
        Extension.LocalScale(mFPVPTeam, Vector3.one);
        Extension.LocalPostion(mFPVPTeam, Vector3.zero);
        mFPVPSoldierAy = new GameObject[5];
        for (int j = 0; j < mFPVPSoldierAy.Length; j++)
        {
            mFPVPSoldierAy[j] = new GameObject("Soldier" + j);
            Extension.AddChild(mFPVPTeam, mFPVPSoldierAy[j]);
            Extension.LocalScale(mFPVPSoldierAy[j], Vector3.one);
            Extension.LocalPostion(mFPVPSoldierAy[j], Vector3.zero);
            BoxCollider tBoxCollider = mFPVPSoldierAy[j].AddComponent<BoxCollider>();
            tBoxCollider.size = new Vector3(110f, 110f, 0f);
            tBoxCollider.center = new Vector3(-10f, 0f, 0f);
            mFPVPSoldierAy[j].AddComponent<MItem>().mIdx = j + 5;
            UIButtonMessage tUIButtonMessage = mFPVPSoldierAy[j].AddComponent<UIButtonMessage>();
            tUIButtonMessage.target = gameObject;
            tUIButtonMessage.trigger = UIButtonMessage.Trigger.OnClick;
            tUIButtonMessage.functionName = "MonsterChange";
        }
        // Same five x positions as the DBattleTeam slots, on the lower row height.
        Extension.LocalPostion(mFPVPSoldierAy[0], new Vector3(-259.5914f, -57f, 0f));
        Extension.LocalPostion(mFPVPSoldierAy[1], new Vector3(-130.8344f, -57f, 0f));
        Extension.LocalPostion(mFPVPSoldierAy[2], new Vector3(-11.00135f, -57f, 0f));
        Extension.LocalPostion(mFPVPSoldierAy[3], new Vector3(107.3285f, -57f, 0f));
        Extension.LocalPostion(mFPVPSoldierAy[4], new Vector3(226.1519f, -57f, 0f));

        mDPVPTeam = new GameObject("DPVPTeam");
        Extension.AddChild(this, mDPVPTeam);
        Extension.LocalScale(mDPVPTeam, Vector3.one);
        Extension.LocalPostion(mDPVPTeam, Vector3.zero);
        mDPVPSoldierAy = new GameObject[10];
        for (int j = 0; j < mDPVPSoldierAy.Length; j++)
        {
            mDPVPSoldierAy[j] = new GameObject("Soldier" + j);
            Extension.AddChild(mDPVPTeam, mDPVPSoldierAy[j]);
            Extension.LocalScale(mDPVPSoldierAy[j], Vector3.one);
            Extension.LocalPostion(mDPVPSoldierAy[j], Vector3.zero);
            BoxCollider tBoxCollider = mDPVPSoldierAy[j].AddComponent<BoxCollider>();
            tBoxCollider.size = new Vector3(110f, 110f, 0f);
            tBoxCollider.center = new Vector3(-10f, 0f, 0f);
            mDPVPSoldierAy[j].AddComponent<MItem>().mIdx = j;
            UIButtonMessage tUIButtonMessage = mDPVPSoldierAy[j].AddComponent<UIButtonMessage>();
            tUIButtonMessage.target = gameObject;
            tUIButtonMessage.trigger = UIButtonMessage.Trigger.OnClick;
            tUIButtonMessage.functionName = "MonsterChange";
        }
        // Slots 0 to 4 form the upper row at y 70 and 5 to 9 the lower row at y -57, sharing the
        // same five x positions.
        Extension.LocalPostion(mDPVPSoldierAy[0], new Vector3(-259.5914f, 70f, 0f));
        Extension.LocalPostion(mDPVPSoldierAy[1], new Vector3(-130.8344f, 70f, 0f));
        Extension.LocalPostion(mDPVPSoldierAy[2], new Vector3(-11.00135f, 70f, 0f));
        Extension.LocalPostion(mDPVPSoldierAy[3], new Vector3(107.3285f, 70f, 0f));
        Extension.LocalPostion(mDPVPSoldierAy[4], new Vector3(226.1519f, 70f, 0f));
        Extension.LocalPostion(mDPVPSoldierAy[5], new Vector3(-259.5914f, -57f, 0f));
        Extension.LocalPostion(mDPVPSoldierAy[6], new Vector3(-130.8344f, -57f, 0f));
        Extension.LocalPostion(mDPVPSoldierAy[7], new Vector3(-11.00135f, -57f, 0f));
        Extension.LocalPostion(mDPVPSoldierAy[8], new Vector3(107.3285f, -57f, 0f));
        Extension.LocalPostion(mDPVPSoldierAy[9], new Vector3(226.1519f, -57f, 0f));

        // The working teams must exist before SwitchBtn, because it runs SetContent on
        // mTempPVPTeamAy at once; a saved index above 2 falls back to the first tab.
        mNowShowTeamIdx = GManData.mPlayer.PvPTeamIDX;
        mTempPVPTeamAy = new TTeamDataType2[3];
        mTempPVPTeamAy[0] = new TTeamDataType2(GManData.mPlayer.PvPTeam);
        mTempPVPTeamAy[1] = new TTeamDataType2(GManData.mPlayer.PvPTeam2);
        mTempPVPTeamAy[2] = new TTeamDataType2(GManData.mPlayer.PvPTeam3);
        SwitchBtn(mNowShowTeamIdx);

        TDynamicTextManager.Self.AddFont(Extension.GetComponent<TextMesh>(this, "Page1/Word_Cost_1"));
        TDynamicTextManager.Self.AddFont(Extension.GetComponent<TextMesh>(this, "Page1/Word_Cost_2"));
        TDynamicTextManager.Self.AddFont(Extension.GetComponent<TextMesh>(this, "Page1/Word_Cost_3"));
        TDynamicTextManager.Self.AddFont(Extension.GetComponent<TextMesh>(this, "Page1/Word_Cost_4"));
        TDynamicTextManager.Self.AddFont(Extension.GetComponent<TextMesh>(this, "Page1/Word_Cost_5"));


        //作戰自動按鈕
        mStartAutoWarBtn = GBuild.BuildGameObject(mStartWarBtn.gameObject).GetComponent<UIButtonMessage>();
        mStartAutoWarBtn.gameObject.name = "mStartAutoWarBtn";
        Extension.AddChild(this, mStartAutoWarBtn.gameObject);
        Extension.LocalPostion(mStartAutoWarBtn, new Vector3(-235.3681f, -392.5404f, 106.6604f));
        Extension.LocalScale(mStartAutoWarBtn, Vector3.one);
        mStartAutoWarBtn.target = gameObject;
        mStartAutoWarBtn.trigger = UIButtonMessage.Trigger.OnClick;
        mStartAutoWarBtn.functionName = "StartAutoWarEvent";
        Extension.LocalScale(Extension.FindChild(mStartAutoWarBtn, "Background").gameObject, new Vector3(220f, 110f, 1f));
        mStartAutoWarBtn.GetComponent<BoxCollider>().size = new Vector3(210, 100, 0);

        TextMesh lPVPAutoWarWord = Extension.GetComponent<TextMesh>(this, "mStartAutoWarBtn/Word");
        TDynamicTextManager.Self.AddFont(lPVPAutoWarWord);
        lPVPAutoWarWord.text = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200431), "#FFFF99");

        mStartAutoWarBtn.gameObject.SetActive(false);

        mStartWarKind = 0;//0:菜單、1:PVE自動推關、2:PVE自動攻防

        // Quick raid button copied the same way. The GetComponent<TweenColor>() lookup on its
        // copied note finds a tween because SwitchBtn already ran SetContent, whose
        // TweenColor.Begin put one on mEenmyFight before the copy was made.
        mQuickRaidBtn = GBuild.BuildGameObject(mStartWarBtn.gameObject).GetComponent<UIButtonMessage>();
        mQuickRaidBtn.gameObject.name = "QuickRaidBtn";
        Extension.AddChild(this, mQuickRaidBtn.gameObject);
        Extension.LocalPostion(mQuickRaidBtn, new Vector3(-26.74423f, -392.5404f, 106.6604f));
        Extension.LocalScale(mQuickRaidBtn, Vector3.one);
        mQuickRaidBtn.target = gameObject;
        mQuickRaidBtn.trigger = UIButtonMessage.Trigger.OnClick;
        mQuickRaidBtn.functionName = "QuickRaidEvent";
        Extension.LocalScale(Extension.FindChild(mQuickRaidBtn, "Background").gameObject, new Vector3(220f, 110f, 1f));
        mQuickRaidBtn.GetComponent<BoxCollider>().size = new Vector3(210, 100, 0);


        TextMesh lQuickRaidWord = Extension.GetComponent<TextMesh>(this, "QuickRaidBtn/Word");
        TDynamicTextManager.Self.AddFont(lQuickRaidWord);
        lQuickRaidWord.text = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200677), "#FFFF99");

        // This copy's note gets fixed text; only the start button's own mEenmyFight is rewritten
        // by SetContent.
        TextMesh tQuickRaidEnemyFight = Extension.GetComponent<TextMesh>(mQuickRaidBtn, "mEenmyFight");
        tQuickRaidEnemyFight.text = TUITextManager.Self.GetUIText(200680);
        tQuickRaidEnemyFight.GetComponent<TweenColor>().from = new Color(0.631f, 0.631f, 0.631f);
        mStartWarKind = 0;//0:菜單、1:PVE自動推關、2:PVE自動攻防

    }

    public void Free()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 由公會域主進入的介面
    /// </summary>
    public void GuildBossToPVPTeamBuild()
    {
        // DBattleTeam is snapshotted before any editing so ResetDBTeamData can restore it, and the
        // shown tab starts from the player's saved choice.
        mFromUI = eFromUI.GuildBoss;
        mNowShowTeamIdx = GManData.mPlayer.PvPTeamIDX;
        ChangeDBTeamData();

        TMainUIManger.Self.mUI.mNowUI = this;
        MGameSys.DoStartCoroutine(GuildBossShowUI());
    }
    /// <summary>
    /// 由戰術介面進入的戰術組合介面
    /// </summary>
    public void SoldierMenuToPVPTeamBuild()
    {
        // Same preparation as the guild boss entry, but ShowUI keeps all four tabs and its back
        // button returns to the soldier menu.
        mFromUI = eFromUI.SoldierMenu;
        mNowShowTeamIdx = GManData.mPlayer.PvPTeamIDX;
        ChangeDBTeamData();
        TMainUIManger.Self.mUI.mNowUI = this;
        MGameSys.DoStartCoroutine(ShowUI());
    }
    /// <summary>
    /// 由選擇怪物介面進入的選擇怪物介面
    /// </summary>
    public void SoldierListToPVPTeamBuild()
    {
        // Return path from the soldier list. In war mode the friend-select layout is rebuilt
        // instead of the editing layout.
        TMainUIManger.Self.mUI.mNowUI = this;
        if (!mIsGoWar)
        {
            MGameSys.DoStartCoroutine(SoldierListToPVPTeamBuildShowUI());
            return;
        }
        FriendSelectToPVPTeamBuild();
    }
    /// <summary>
    /// 由友軍介面進入的戰術組合
    /// </summary>
    public void FriendSelectToPVPTeamBuild()
    {
        // The map mode is set to SiegePvE before PVPShowUI, whose ButtonPosAdjustment reads it to
        // show the auto button; the main UI buttons stay off until PVPTeamBuildToFriendSelect
        // turns them back on.
        mFromUI = eFromUI.FriendSelect;
        MMapChanSys.Self.mMode = ePuzzleMode.SiegePvE;
        TMainUIManger.Self.mUI.mNowUI = this;
        TMainUIManger.Self.mUI.SwitchAllBtn(false);
        MGameSys.DoStartCoroutine(PVPShowUI());
    }
    /// <summary>
    /// 由戰術介面共用之介面函數
    /// </summary>
    void PVPTeamBuildToSoldierMenu()
    {
        // Called by the name given to BackBtn. A team with five or more empty slots blocks leaving
        // with a message; otherwise changes are sent and the soldier menu reopens.
        if (CheckSoldierID())
        {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200128), string.Empty);
            return;
        }
        ChangeTeamFinish();
        TSoldierMenuManager.Self.mObj.SetActive(true);
        UnShow();
        TMainUIManger.Self.mUI.RetrunBack(TSoldierMenuManager.Self.mObj, "SoldierListToSoldierMenu");
    }
    /// <summary>
    /// 由域主介面進入的返回
    /// </summary>
    public void PVPTeamBuildToGuildBoss()
    {
        // Same empty-team guard and send as the soldier menu return, then back to the guild boss
        // screen.
        if (CheckSoldierID())
        {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200128), string.Empty);
            return;
        }
        ChangeTeamFinish();
        UnShow();
        TMainUIManger.Self.mUI.RetrunBack(MGuildBossUI.Self.gameObject, "BackToGuildBoss");
    }
    /// <summary>
    /// 由戰術介面進入的戰術組合
    /// </summary>
    IEnumerator ShowUI()
    {
        // Editing layout: no war buttons, all four tabs visible, and mIsGoWar cleared so slot
        // clicks work again.
        mIsGoWar = false;
        mStartWarBtn.gameObject.SetActive(false);
        mQuickRaidBtn.gameObject.SetActive(false);
        mPage1Btn.gameObject.SetActive(true);
        mPage2Btn.gameObject.SetActive(true);
        mPage3Btn.gameObject.SetActive(true);
        mPage4Btn.gameObject.SetActive(true);
        // Only the first open draws every attack team and DBattleTeam; later opens reuse the
        // pictures already on the slots.
        if (!mIsBuild)
        {
            yield return MGameSys.DoStartCoroutine(SetAllPVPSoldierContent());
            yield return MGameSys.DoStartCoroutine(SetDPVPSoldierContent());
            mIsBuild = true;
        }
        // Reopens the page that was open last: the attack tab at mNowShowTeamIdx, or DBattleTeam.
        if (mState == ePVPTeam.PVPTeam)
        {
            SwitchBtn(mNowShowTeamIdx);
        }
        else
        {
            Page2Event();
        }
        Show();
        // Passes PVPTeamBuildToSoldierMenu and ChoiceTeamMonster by name with their labels, both
        // to be called on this object.
        TMainUIManger.Self.BackBtn("PVPTeamBuildToSoldierMenu", gameObject, TUITextManager.Self.GetUIText(10230), "ChoiceTeamMonster", gameObject, TUITextManager.Self.GetUIText(10250));
    }
    /// <summary>
    /// 由域主介面進入的戰術組合
    /// </summary>
    IEnumerator GuildBossShowUI()
    {
        mIsGoWar = false;
        mStartWarBtn.gameObject.SetActive(false);
        mQuickRaidBtn.gameObject.SetActive(false);
        mPage1Btn.gameObject.SetActive(true);
        mPage2Btn.gameObject.SetActive(true);
        mPage3Btn.gameObject.SetActive(true);
        // The guild boss layout hides the DBattleTeam tab.
        mPage4Btn.gameObject.SetActive(false);
        if (!mIsBuild)
        {
            yield return MGameSys.DoStartCoroutine(SetAllPVPSoldierContent());
            yield return MGameSys.DoStartCoroutine(SetDPVPSoldierContent());
            mIsBuild = true;
        }
        // Unlike ShowUI, this redraws the page being edited on every open, after the one-time full
        // build.
        if (mState == ePVPTeam.PVPTeam)
        {
            yield return MGameSys.DoStartCoroutine(SetPVPSoldierContent(mNowShowTeamIdx));
            SwitchBtn(mNowShowTeamIdx);
        }
        else
        {
            yield return MGameSys.DoStartCoroutine(SetDPVPSoldierContent());
            Page2Event();
        }
        // Runs after either branch, so the screen always ends on the attack tab at mNowShowTeamIdx
        // with mState back at PVPTeam.
        SwitchBtn(mNowShowTeamIdx);
        Show();

        TMainUIManger.Self.BackBtn("PVPTeamBuildToGuildBoss", gameObject, TUITextManager.Self.GetUIText(101175), "ChoiceTeamMonster", gameObject, TUITextManager.Self.GetUIText(10250));

    }
    /// <summary>
    /// 由選擇怪物介面進入的戰術組合
    /// </summary>
    IEnumerator SoldierListToPVPTeamBuildShowUI()
    {
        // A guild boss session keeps its own layout, tabs and back button when returning from the
        // soldier list.
        if (mFromUI == eFromUI.GuildBoss)
        {
            yield return StartCoroutine(GuildBossShowUI());
            yield break;
        }

        mIsGoWar = false;
        mStartWarBtn.gameObject.SetActive(false);
        mQuickRaidBtn.gameObject.SetActive(false);
        mPage1Btn.gameObject.SetActive(true);
        mPage2Btn.gameObject.SetActive(true);
        mPage3Btn.gameObject.SetActive(true);
        mPage4Btn.gameObject.SetActive(true);
        // Only the page being edited is redrawn, since ChangeToMonster and ChangeTeamData change
        // only the team that mState and mNowShowTeamIdx select.
        if (mState == ePVPTeam.PVPTeam)
        {
            yield return MGameSys.DoStartCoroutine(SetPVPSoldierContent(mNowShowTeamIdx));
            SwitchBtn(mNowShowTeamIdx);
        }
        else
        {
            yield return MGameSys.DoStartCoroutine(SetDPVPSoldierContent());
            Page2Event();
        }
        Show();
        TMainUIManger.Self.BackBtn("PVPTeamBuildToSoldierMenu", gameObject, TUITextManager.Self.GetUIText(10230), "ChoiceTeamMonster", gameObject, TUITextManager.Self.GetUIText(10250));
    }
    /// <summary>
    /// 由友軍進入的戰術組合
    /// </summary>
    IEnumerator PVPShowUI()
    {
        // The black frame is pulled forward in z while the war layout is up; UnShow and
        // ToGameProcess put it back at z 0.
        TMainUIManger.Self.mUI.mBlackFrame.SetActive(true);
        Extension.LocalPostion(TMainUIManger.Self.mUI.mBlackFrame, new Vector3(-454.7236f, 670.0883f, 227.824f));
        mIsGoWar = true;
        mStartWarBtn.gameObject.SetActive(true);
        mQuickRaidBtn.gameObject.SetActive(true);
        mPage1Btn.gameObject.SetActive(false);
        mPage2Btn.gameObject.SetActive(false);
        mPage3Btn.gameObject.SetActive(false);
        mPage4Btn.gameObject.SetActive(false);
        // A selected friend draws the shown attack team plus the friend team; sFriendSelectedIdx
        // of -1 means no friend, and DBattleTeam is drawn instead.
        if (MFriendSelect.sFriendSelectedIdx >= 0)
        {
            yield return MGameSys.DoStartCoroutine(SetPVPSoldierContent(mNowShowTeamIdx));
        }
        else
        {
            yield return MGameSys.DoStartCoroutine(SetDPVPSoldierContent());
        }
        // Without a friend the DBattleTeam page opens; with one, Page3Event shows the attack team
        // beside the friend team and adds the friend into the totals.
        if (MFriendSelect.sFriendSelectedIdx == -1)
        {
            Page2Event();
        }
        else
        {
            Page3Event();
        }
        // Sets mStartWarKind and the auto button labels from the same friend test.
        ButtonPosAdjustment();

        Show();
        TMainUIManger.Self.BackBtn("PVPTeamBuildToFriendSelect", gameObject, TUITextManager.Self.GetUIText(10172));
    }

    /// <summary>
    /// 依照開啟介面的狀態攻防模式調整按鈕
    /// </summary>
    void ButtonPosAdjustment()
    {
        string tWTStr;

        // The auto button exists only in SiegePvE mode. Both auto flags are cleared on every open,
        // and StartAutoWarEvent sets SiegePvEAuto again only for kind 1.
        if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
        {
            mStartAutoWarBtn.gameObject.SetActive(true);
        }
        else
        {
            mStartAutoWarBtn.gameObject.SetActive(false);
        }
        PuzzleConst.SiegePvEAuto = false;
        PuzzleConst.SiegePvEAutoWithFriend = false;

        // No friend gives kind 1, whose note formats PuzzleConst.LvAutoSinglePvE into its text.
        if (MFriendSelect.sFriendSelectedIdx == -1)
        {
            //PVE
            tWTStr = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200431), "#FFFF99");
            Extension.GetComponent<TextMesh>(this, "mStartAutoWarBtn/Word").text = tWTStr;

            tWTStr = string.Format(Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200436), "#FFFF99"), PuzzleConst.LvAutoSinglePvE);
            Extension.GetComponent<TextMesh>(this, "mStartAutoWarBtn/mEenmyFight").text = tWTStr;

            mStartWarKind = 1;//0:菜單、1:PVE自動推關、2:PVE自動攻防
        }
        else
        {
            //PVE-攻防
            tWTStr = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200435), "#FFFF99");
            Extension.GetComponent<TextMesh>(this, "mStartAutoWarBtn/Word").text = tWTStr;

            // A friend gives kind 2. Its cost counts WAAy entries up to the first zero and triples
            // the count: WAAy starting 5, 7, 0 gives 2 and a cost of 6. StartAutoWarEvent repeats
            // this count when checking diamonds.
            TFilePushMapWarC tFilePushMapWarC = TFilePushWar.Self.mData.FindData(GManData.mPlayer.NPID);
            byte tCostCount = 0;
            for (int i = 0; i < tFilePushMapWarC.WAAy.Length; i++)
            {
                if (tFilePushMapWarC.WAAy[i] == 0)
                    break;
                tCostCount++;
            }
            tCostCount = (byte)(tCostCount * 3);
            tWTStr = string.Format(Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200437), "#FFFF99"), tCostCount);
            Extension.GetComponent<TextMesh>(this, "mStartAutoWarBtn/mEenmyFight").text = tWTStr;

            mStartWarKind = 2;//0:菜單、1:PVE自動推關、2:PVE自動攻防
        }
    }
    /// <summary>
    /// 由戰術組合介面進入的友軍介面
    /// </summary>
    void PVPTeamBuildToFriendSelect()
    {
        // Back target in war mode; restores the main UI buttons FriendSelectToPVPTeamBuild turned
        // off. Nothing is sent, as slot editing is blocked while mIsGoWar is set.
        TFriendSelectManager.Self.mUI.gameObject.SetActive(true);
        UnShow();
        TMainUIManger.Self.mUI.SwitchAllBtn(true);
        TMainUIManger.Self.mUI.RetrunBack(TFriendSelectManager.Self.mUI.gameObject, "PVPTeamBuildToFriendSelect");
    }

    /// <summary>
    /// 設定要呼叫的戰術組
    /// </summary>
    /// <param name="iIndex">戰術組代號</param>
    IEnumerator SetPVPSoldierContent(byte iIndex)
    {
        //重設本身部隊
        for (int i = 0; i < mTempPVPTeamAy[iIndex].DataAy.Length; i++)
        {
            // Slot value 0 draws an empty picture; any other value n draws ItemAy[n - 1] with its
            // level, both weapons, marks and the sum of HpBonus, AtkBonus and RhpBonus. Each
            // picture is awaited before the next slot starts.
            if (mTempPVPTeamAy[iIndex].DataAy[i] == 0)
            {
                yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mPVPTeamDataAy[iIndex].SoldierAy[i], 0));
            }
            else
            {
                TSaveItem aItem = GManData.mPlayer.ItemAy[mTempPVPTeamAy[iIndex].DataAy[i] - 1];
                TFileMonsterDataC aMonsterData = TFileMonster.Self.mMonster.FindData(aItem.ID);
                yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mPVPTeamDataAy[iIndex].SoldierAy[i], aItem.ID, true, true, aItem.Lv, GManData.GetWeaponID(mTempPVPTeamAy[iIndex].DataAy[i] - 1), GManData.GetSubWeaponID(mTempPVPTeamAy[iIndex].DataAy[i] - 1), aItem.FWP, aItem.EMK, aItem.Mark, aItem.Mark2, aItem.HpBonus + aItem.AtkBonus + aItem.RhpBonus));
            }
            // Per-slot cost labels are hidden in war mode.
            if (mIsGoWar)
            {
                mPage1CosAy[i].gameObject.SetActive(false);
            }
        }
        //重設友軍
        if (mIsGoWar)
        {
            // Reads sPVPShowData at sFriendSelectedIdx, so it must be 0 or more; PVPShowUI only
            // reaches this with a selected friend. A friend monster ID of 0 is an empty slot, and
            // friend weapons come from EDataAy[0] and Equip2 instead of the player's item tables.
            TFMonsterData[] aMonDataAy = MFriendSelect.sPVPShowData[MFriendSelect.sFriendSelectedIdx].FMonsterAy;
            for (int i = 0; i < aMonDataAy.Length; i++)
            {
                if (aMonDataAy[i].ID == 0)
                {
                    yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mFPVPSoldierAy[i], 0));
                    continue;
                }
                TFileMonsterDataC aMonsterData = TFileMonster.Self.mMonster.FindData(aMonDataAy[i].ID);
                yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mFPVPSoldierAy[i], aMonDataAy[i].ID, true, true, aMonDataAy[i].LV, aMonDataAy[i].EDataAy[0].ID, aMonDataAy[i].Equip2.ID, aMonDataAy[i].FWP, aMonDataAy[i].EMK, aMonDataAy[i].Mark, aMonDataAy[i].Mark2, aMonDataAy[i].HpBonus + aMonDataAy[i].AtkBonus + aMonDataAy[i].RhpBonus));
            }
        }
    }

    /// <summary>
    /// 設定畫面的部隊介面資料
    /// </summary>
    IEnumerator SetAllPVPSoldierContent()
    {
        // Draws all three attack teams one slot at a time, each picture awaited before the next,
        // so a first open takes as many steps as there are slots.
        for (int i = 0; i < mTempPVPTeamAy.Length; i++)
        {
            for (int j = 0; j < mTempPVPTeamAy[i].DataAy.Length; j++)
            {
                if (mTempPVPTeamAy[i].DataAy[j] == 0)
                {
                    yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mPVPTeamDataAy[i].SoldierAy[j], 0));
                }
                else
                {
                    TSaveItem aItem = GManData.mPlayer.ItemAy[mTempPVPTeamAy[i].DataAy[j] - 1];
                    TFileMonsterDataC aMonsterData = TFileMonster.Self.mMonster.FindData(aItem.ID);
                    yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mPVPTeamDataAy[i].SoldierAy[j], aItem.ID, true, true, aItem.Lv, GManData.GetWeaponID(mTempPVPTeamAy[i].DataAy[j] - 1), GManData.GetSubWeaponID(mTempPVPTeamAy[i].DataAy[j] - 1), aItem.FWP, aItem.EMK, aItem.Mark, aItem.Mark2, aItem.HpBonus + aItem.AtkBonus + aItem.RhpBonus));
                }
                if (mIsGoWar)
                {
                    mPage1CosAy[i].gameObject.SetActive(false);
                }
            }
        }
        // The friend part matches SetPVPSoldierContent and needs a selected friend in the same
        // way.
        if (mIsGoWar)
        {
            TFMonsterData[] aMonDataAy = MFriendSelect.sPVPShowData[MFriendSelect.sFriendSelectedIdx].FMonsterAy;
            for (int i = 0; i < aMonDataAy.Length; i++)
            {
                if (aMonDataAy[i].ID == 0)
                {
                    yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mFPVPSoldierAy[i], 0));
                    continue;
                }
                TFileMonsterDataC aMonsterData = TFileMonster.Self.mMonster.FindData(aMonDataAy[i].ID);
                yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mFPVPSoldierAy[i], aMonDataAy[i].ID, true, true, aMonDataAy[i].LV, aMonDataAy[i].EDataAy[0].ID, aMonDataAy[i].Equip2.ID, aMonDataAy[i].FWP, aMonDataAy[i].EMK, aMonDataAy[i].Mark, aMonDataAy[i].Mark2, aMonDataAy[i].HpBonus + aMonDataAy[i].AtkBonus + aMonDataAy[i].RhpBonus));
            }
        }
    }

    /// <summary>
    /// 設定域地攻擊部隊資料
    /// </summary>
    IEnumerator SetDPVPSoldierContent()
    {
        // DBattleTeam may hold no more entries than the ten slot objects Init made; values follow
        // the same plus-one rule as the attack teams.
        for (int i = 0; i < GManData.mPlayer.DBattleTeam.Length; i++)
        {
            if (GManData.mPlayer.DBattleTeam[i] == 0)
            {
                yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mDPVPSoldierAy[i], 0));
                continue;
            }
            TSaveItem aItem = GManData.mPlayer.ItemAy[GManData.mPlayer.DBattleTeam[i] - 1];
            TFileMonsterDataC aMonsterData = TFileMonster.Self.mMonster.FindData(aItem.ID);
            yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mDPVPSoldierAy[i], aItem.ID, true, true, aItem.Lv, GManData.GetWeaponID(GManData.mPlayer.DBattleTeam[i] - 1), GManData.GetSubWeaponID(GManData.mPlayer.DBattleTeam[i] - 1), aItem.FWP, aItem.EMK, aItem.Mark, aItem.Mark2, aItem.HpBonus + aItem.AtkBonus + aItem.RhpBonus));

        }
    }

    /// <summary>
    /// 設定內容資訊-ushort [] 部隊 int iKind:1為友軍 0為本身
    /// </summary>
    void SetContent(ushort[] iTeamAy, int iKind)
    {
        // Totals one team for the info panel. Each filled slot adds its GVR to the cost and its
        // PvP HP, heal, fight power and attack; with iKind 1 the selected friend's monsters are
        // added the same way, then the labels, rating and enemy note are written.
        ushort tAllCos = 0;//花費黑影值
        int tAllHP = 0;//花費血量
        int tHeart = 0;//恢復
        // Indexed by element value, and only entries 1 to 5 reach the labels. A monster with EME 2
        // and a weapon with Status 3 adds its soldier attack to entry 2 (mRedAtk) and its weapon
        // attack to entry 3 (mBlueAtk).
        int[] tElementAtkAy = new int[8];//屬性綠紅藍黑
        int tAllAtk = 0;
        int tFightPower = 0;//累加戰力
        TFileMonsterDataC tFMonsterDataC;
        for (int i = 0; i < iTeamAy.Length; i++)
        {
            // An empty slot adds nothing; on attack pages its cost label is hidden.
            if (iTeamAy[i] == 0)
            {
                if (mState == ePVPTeam.PVPTeam)
                {
                    mPage1CosAy[i].gameObject.SetActive(false);
                }
                continue;
            }
            // Stored value 4 reads ItemAy[3].
            TSaveItem aItem = GManData.mPlayer.ItemAy[iTeamAy[i] - 1];
            tFMonsterDataC = TFileMonster.Self.mMonster.FindData(aItem.ID);

            tFightPower += GManData.GetPVPFightPower((TFMonsterData)aItem);
            if (mState == ePVPTeam.PVPTeam)
            {
                mPage1CosAy[i].text = TUITextManager.Self.GetUIText(200223) + ":" + tFMonsterDataC.GVR;
                mPage1CosAy[i].gameObject.SetActive(true);
            }
            tAllHP += GManData.GetPvpHP((TFMonsterData)aItem);
            tHeart += GManData.GetPvpHeal((TFMonsterData)aItem);

            int tAtkValue = GManData.GetPvpATKForSoldier((TFMonsterData)aItem);
            tElementAtkAy[tFMonsterDataC.EME] += tAtkValue;
            tAllAtk += tAtkValue;

            // EquipAy[0] holds the weapon's EItemAy index plus one, 0 for none; weapon attack goes
            // to the weapon's own element, not the monster's.
            if (aItem.EquipAy[0] != 0)
            {
                TSaveEItem aEItem = GManData.mPlayer.EItemAy[aItem.EquipAy[0] - 1];
                TFileEquipDataC tFileEquipDataC = TEquip.Self.mData.FindData(aEItem.ID);
                TWeaponRefineStatusAdd tWeaponRefineStatusAdd = TWeaponRefineData.Self.mWeaponRefineData.FindData(aEItem.AddLv);
                int tAtkValue1 = GManData.GetPvpATKForWeapon((TFMonsterData)aItem);
                tElementAtkAy[tFileEquipDataC.Status] += tAtkValue1;
                tAllAtk += tAtkValue1;
            }
            tAllCos += tFMonsterDataC.GVR;

            //隊長決定陣型


            if (i == 0)
            {
                // The leader slot picks the formation: the monster record at the leader's FMT plus
                // 9000 supplies the name text ID and, through EXP, the description text ID. When
                // slot 0 is empty these texts keep what they showed before.
                TFileMonsterDataC tFMonsterDataC1 = TFileMonster.Self.mMonster.FindData(tFMonsterDataC.FMT + 9000);
                mFormationWord.text = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200222) + ":", "#99CC33") + Extension.ToHtmlColor(TUITextManager.Self.GetUIText(tFMonsterDataC1.NameID), "#99CC33ff");

                // ToNewline gets 66 for EN and KR and 56 for every other language.
                if (CSystem.cLanguage == "EN" || CSystem.cLanguage == "KR")
                {
                    mFormationContent.text = TUITextManager.Self.GetUIText((int)tFMonsterDataC1.EXP).ToNewline(66);
                }
                else
                {
                    mFormationContent.text = TUITextManager.Self.GetUIText((int)tFMonsterDataC1.EXP).ToNewline(56);
                }
            }
        }

        if (iKind == 1)
        {
            // Friend totals are added only when a friend is selected; friend slots with ID 0 are
            // skipped.
            if (MFriendSelect.sFriendSelectedIdx >= 0)
            {
                TFriendPVPTeamInfoData tFriendPVPTeamInfoDataTmp = MFriendSelect.sPVPShowData[MFriendSelect.sFriendSelectedIdx];

                for (int i = 0; i < tFriendPVPTeamInfoDataTmp.FMonsterAy.Length; i++)
                {
                    if (tFriendPVPTeamInfoDataTmp.FMonsterAy[i].ID == 0)
                    {
                        continue;
                    }

                    tFightPower += GManData.GetPVPFightPower(tFriendPVPTeamInfoDataTmp.FMonsterAy[i]);
                    tFMonsterDataC = TFileMonster.Self.mMonster.FindData(tFriendPVPTeamInfoDataTmp.FMonsterAy[i].ID);


                    tAllHP += GManData.GetPvpHP(tFriendPVPTeamInfoDataTmp.FMonsterAy[i]);
                    tHeart += GManData.GetPvpHeal(tFriendPVPTeamInfoDataTmp.FMonsterAy[i]);

                    int tAtkValue = GManData.GetPvpATKForSoldier(tFriendPVPTeamInfoDataTmp.FMonsterAy[i]);
                    tElementAtkAy[tFMonsterDataC.EME] += tAtkValue;
                    tAllAtk += tAtkValue;

                    if (tFriendPVPTeamInfoDataTmp.FMonsterAy[i].EDataAy[0].ID != 0)
                    {
                        TFileEquipDataC tFileEquipDataC = TEquip.Self.mData.FindData(tFriendPVPTeamInfoDataTmp.FMonsterAy[i].EDataAy[0].ID);
                        TWeaponRefineStatusAdd tWeaponRefineStatusAdd = TWeaponRefineData.Self.mWeaponRefineData.FindData(tFriendPVPTeamInfoDataTmp.FMonsterAy[i].EDataAy[0].AddLv);

                        TSaveEItem tSaveEItem;
                        tSaveEItem = new TSaveEItem();
                        tSaveEItem.ID = tFriendPVPTeamInfoDataTmp.FMonsterAy[i].EDataAy[0].ID;
                        tSaveEItem.AddLv = tFriendPVPTeamInfoDataTmp.FMonsterAy[i].EDataAy[0].AddLv;
                        tSaveEItem.SLv = tFriendPVPTeamInfoDataTmp.FMonsterAy[i].EDataAy[0].SLv;
                        tSaveEItem.Mark = tFriendPVPTeamInfoDataTmp.FMonsterAy[i].EDataAy[0].Mark;

                        int tAtkValue1 = GManData.GetPvpATKForWeapon(tFriendPVPTeamInfoDataTmp.FMonsterAy[i]);
                        tElementAtkAy[tFileEquipDataC.Status] += tAtkValue1;
                        tAllAtk += tAtkValue1;
                    }
                    tAllCos += tFMonsterDataC.GVR;
                }
            }
        }

        // DBattleTeam's cost limit is LeadPower times 1.5 through Extension.ToInt, attack teams
        // use LeadPower itself. With LeadPower 40 the limit is 60, so a DBattleTeam costing 65
        // shows 65/60 in red. MonsterChange uses the same limits for its budget.
        if (mState == ePVPTeam.DBattleTeam)
        {
            if (tAllCos > Extension.ToInt(GManData.mPlayer.LeadPower * 1.5f))
            {
                mAllCos.text = Extension.ToHtmlColor(tAllCos + "/" + Extension.ToInt(GManData.mPlayer.LeadPower * 1.5f), "#ff0000");
            }
            else
            {
                mAllCos.text = Extension.ToHtmlColor(tAllCos + "/" + Extension.ToInt(GManData.mPlayer.LeadPower * 1.5f), "#FFFF99");
            }
        }
        else
        {
            if (tAllCos > GManData.mPlayer.LeadPower)
            {
                mAllCos.text = Extension.ToHtmlColor(tAllCos + "/" + GManData.mPlayer.LeadPower, "#ff0000");
            }
            else
            {
                mAllCos.text = Extension.ToHtmlColor(tAllCos + "/" + GManData.mPlayer.LeadPower, "#FFFF99");
            }
        }
        mHp.text = Extension.ToHtmlColor(tAllHP.ToString(), "#FFFF99");
        mHeart.text = tHeart.ToString();
        mGreenAtk.text = tElementAtkAy[1].ToString();
        mRedAtk.text = tElementAtkAy[2].ToString();
        mBlueAtk.text = tElementAtkAy[3].ToString();
        mBlackAtk.text = tElementAtkAy[4].ToString();
        mLightAtk.text = tElementAtkAy[5].ToString();
        // Kept for MonsterChange, which derives the soldier list budget from it.
        mAllLeaderCos = tAllCos;
        //战力评级
        int tFightRating = 0;
        // The rating counts the thresholds in sFightPVPRangeAy reached before the first miss:
        // thresholds 100, 200, 300 with power 250 give 2. The rating can equal the threshold
        // count, so sPVPEvaluateAy needs one more entry than sFightPVPRangeAy.
        for (int i = 0; i < CSystem.sFightPVPRangeAy.Length; i++)
        {
            if (tFightPower >= CSystem.sFightPVPRangeAy[i])
            {
                tFightRating++;
            }
            else
            {
                break;
            }
        }

        // From rating 10 up, the rating text sits outside the green colour tags that wrap the
        // rest.
        if (tFightRating < 10)
        {
            mFightPower.text = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200233) + ":" + CSystem.sPVPEvaluateAy[tFightRating] + "                                              " + TUITextManager.Self.GetUIText(200232) + ":" + tFightPower, "#99CC33");
        }
        else
        {
            mFightPower.text = Extension.ToHtmlColor(TUITextManager.Self.GetUIText(200233) + ":", "#99CC33") + CSystem.sPVPEvaluateAy[tFightRating] + Extension.ToHtmlColor("                                              " + TUITextManager.Self.GetUIText(200232) + ":" + tFightPower, "#99CC33");
        }

        // Compares fight power with FRM from the push-war record at the player's NPID: at least
        // FRM tints white, at least half green, anything lower red. With FRM 1000, 1200 is white,
        // 600 green and 400 red.
        TFilePushMapWarC tFPMapWarData = TFilePushWar.Self.mData.FindData(GManData.mPlayer.NPID);
        mEenmyFight.text = "(" + TUITextManager.Self.GetUIText(200244) + ":" + tFPMapWarData.FRM + ")";

        if (tFightPower >= tFPMapWarData.FRM)
        {//打贏
            TweenColor.Begin(mEenmyFight.gameObject, 0.8f, Color.white);
            mEenmyFight.GetComponent<TweenColor>().style = UITweener.Style.PingPong;
        }
        else if (tFightPower >= tFPMapWarData.FRM * 0.5f)
        {//五五開
            TweenColor.Begin(mEenmyFight.gameObject, 0.8f, Color.green);
            mEenmyFight.GetComponent<TweenColor>().style = UITweener.Style.PingPong;
        }
        else
        {//落後
            TweenColor.Begin(mEenmyFight.gameObject, 0.8f, Color.red);
            mEenmyFight.GetComponent<TweenColor>().style = UITweener.Style.PingPong;
        }

    }

    /// <summary>
    /// 點選隊伍中的怪物換人選擇
    /// </summary>
    void MonsterChange(GameObject iObj)
    {
        // Slots can't be edited in war mode.
        if (mIsGoWar)
        {
            return;
        }
        // UIButtonMessage passes the clicked slot object, whose MItem gives the slot index.
        mSelectIdx = iObj.gameObject.GetComponent<MItem>().mIdx;
        // Cost of the monster now in the slot, which is added back to the budget because replacing
        // it frees that cost; an empty slot adds 0.
        int tWTCost = 0;
        if (mState == ePVPTeam.PVPTeam)
        {
            if (mTempPVPTeamAy[mNowShowTeamIdx].DataAy[mSelectIdx] != 0)
            {
                tWTCost = TFileMonster.Self.mMonster.FindData(GManData.mPlayer.ItemAy[mTempPVPTeamAy[mNowShowTeamIdx].DataAy[mSelectIdx] - 1].ID).GVR;
            }
        }
        if (mState == ePVPTeam.DBattleTeam)
        {
            if (GManData.mPlayer.DBattleTeam[mSelectIdx] != 0)
            {
                tWTCost = TFileMonster.Self.mMonster.FindData(GManData.mPlayer.ItemAy[GManData.mPlayer.DBattleTeam[mSelectIdx] - 1].ID).GVR;
            }
        }
        // Budget is cost limit minus team total plus the slot's cost. With LeadPower 50, total 45
        // and a GVR 10 monster in the slot, an attack team gets 15; DBattleTeam, whose limit is
        // 75, gets 40.
        TSoldierListManager.Self.mUI.gameObject.SetActive(true);
        UnShow();
        if (mState == ePVPTeam.DBattleTeam)
        {
            TSoldierListManager.Self.mUI.SetCos(Extension.ToInt(GManData.mPlayer.LeadPower * 1.5f) - mAllLeaderCos + tWTCost);
        }
        else
        {
            TSoldierListManager.Self.mUI.SetCos(GManData.mPlayer.LeadPower - mAllLeaderCos + tWTCost);

        }

        // The leader slot returns through a different callback name than the other slots.
        if (mSelectIdx == 0)
        {
            TMainUIManger.Self.mUI.RetrunBack(TSoldierListManager.Self.mUI.gameObject, "PVPTeamBuildToSoldierListForLeader");
        }
        else
        {
            TMainUIManger.Self.mUI.RetrunBack(TSoldierListManager.Self.mUI.gameObject, "PVPTeamBuildToSoldierList");
        }
        // Reset to -1; ChangeToMonster treats a negative value as no pick and empties the slot,
        // except an attack team's leader.
        mItemIdx = -1;
    }
    /// <summary>
    /// 結束顯示(重寫母類)
    /// </summary>
    public override void UnShow()
    {
        // Puts the black frame back where PVPShowUI found it, then hides through the base class.
        TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
        Extension.LocalPostion(TMainUIManger.Self.mUI.mBlackFrame, new Vector3(-454.7236f, 670.0883f, 0));
        base.UnShow();
    }
    /// <summary>
    /// 完成換人
    /// </summary>
    public void ChangeTeamFinish()
    {
        // Each attack team whose working copy differs from its saved array in any slot is sent
        // once, whole, on its first difference: 5 for PvPTeam, 7 for PvPTeam2, 8 for PvPTeam3. The
        // saved arrays are not written here; ChangePVPTeamData copies them.
        if (mIsPVPChangeData == true)
        {//PVPTeam
            mIsPVPChangeData = false;
            int tTempLen = mTempPVPTeamAy.Length;
            for (int i = 0; i < tTempLen; i++)
            {
                int tTempLen2 = mTempPVPTeamAy[i].DataAy.Length;
                for (int j = 0; j < tTempLen2; j++)
                {
                    if (i == 1)
                    {
                        if (mTempPVPTeamAy[i].DataAy[j] != GManData.mPlayer.PvPTeam2[j])
                        {
                            GMsgSoliderItem.Send_PVPTeamBuild_Msg(7, mTempPVPTeamAy[i].DataAy);
                            break;
                        }
                    }
                    else if (i == 2)
                    {
                        if (mTempPVPTeamAy[i].DataAy[j] != GManData.mPlayer.PvPTeam3[j])
                        {
                            GMsgSoliderItem.Send_PVPTeamBuild_Msg(8, mTempPVPTeamAy[i].DataAy);
                            break;
                        }
                    }
                    else
                    {
                        if (mTempPVPTeamAy[i].DataAy[j] != GManData.mPlayer.PvPTeam[j])
                        {
                            GMsgSoliderItem.Send_PVPTeamBuild_Msg(5, mTempPVPTeamAy[i].DataAy);
                            break;
                        }
                    }
                }
            }
        }
        // DBattleTeam was edited in place, so the current array is sent whole with 6.
        if (mIsDBChangeData == true)
        {//DBattleTeam
            mIsDBChangeData = false;
            GMsgSoliderItem.Send_PVPTeamBuild_Msg(6, GManData.mPlayer.DBattleTeam);
        }

        // The tab choice is sent only when it differs from PvPTeamIDX, which
        // ChangePVPTeamShowIdxData writes locally.
        if (mNowShowTeamIdx != GManData.mPlayer.PvPTeamIDX)
        {
            GMsgSoliderItem.Send_ChangePVPTeam_Msg(mNowShowTeamIdx);
        }
    }

    /// <summary>
    /// 切換頁籤按鈕
    /// </summary>
    void SwitchBtn(byte iIndex)
    {
        // Every case also resets mState to PVPTeam and recomputes the panel through the chosen
        // Page event.
        switch (iIndex)
        {
            case 0:
                Page1Event_1();
                break;
            case 1:
                Page1Event_2();
                break;
            case 2:
                Page1Event_3();
                break;
            default:
                Page1Event_1();
                break;
        }
    }

    /// <summary>
    /// 戰術組合介面第一頁(攻擊隊一)
    /// </summary>
    void Page1Event_1()
    {
        // Selected tab: white, sprite PageBtn2, depth 5 so it draws above the rest; the others
        // grey at 120/255, sprite PageBtn, depth -1. Page1Event_2, Page1Event_3 and Page2Event
        // repeat this with another tab highlighted.
        mState = ePVPTeam.PVPTeam;
        mNowShowTeamIdx = 0;

        mPage1BtnBg.color = new Color(1f, 1f, 1f, 1f);
        mPage1BtnBg.spriteName = "PageBtn2";
        mPage1BtnBg.depth = 5;

        mPage2BtnBg.color = new Color(120f / 255f, 120f / 255f, 120f / 255f, 1f);
        mPage2BtnBg.spriteName = "PageBtn";
        mPage2BtnBg.depth = -1;

        mPage3BtnBg.color = new Color(120f / 255f, 120f / 255f, 120f / 255f, 1f);
        mPage3BtnBg.spriteName = "PageBtn";
        mPage3BtnBg.depth = -1;

        mPage4BtnBg.color = new Color(120f / 255f, 120f / 255f, 120f / 255f, 1f);
        mPage4BtnBg.spriteName = "PageBtn";
        mPage4BtnBg.depth = -1;

        mPage1Obj.SetActive(true);
        mPage2Obj.SetActive(false);
        mPage3Obj.SetActive(false);
        // Only the chosen team's container stays active; the friend and DBattleTeam containers are
        // hidden.
        for (int i = 0; i < 3; i++)
        {
            if (i == mNowShowTeamIdx)
            {
                mPVPTeamAy[i].gameObject.SetActive(true);
            }
            else
            {
                mPVPTeamAy[i].gameObject.SetActive(false);
            }
        }
        mFPVPTeam.gameObject.SetActive(false);
        mDPVPTeam.gameObject.SetActive(false);


        // Layout 1 shows the formation texts that SetContent fills from the leader, then totals
        // come from the working copy of team one.
        SetListFrame(1);
        SetContent(mTempPVPTeamAy[0].DataAy, 0);
        mPanel.Refresh();
    }
    /// <summary>
    /// 戰術組合介面第二頁(攻擊隊二)
    /// </summary>
    void Page1Event_2()
    {
        // Same as Page1Event_1 for the second team's working copy.
        mState = ePVPTeam.PVPTeam;
        mNowShowTeamIdx = 1;

        mPage1BtnBg.color = new Color(120f / 255f, 120f / 255f, 120f / 255f, 1f);
        mPage1BtnBg.spriteName = "PageBtn";
        mPage1BtnBg.depth = -1;


        mPage2BtnBg.color = new Color(1f, 1f, 1f, 1f);
        mPage2BtnBg.spriteName = "PageBtn2";
        mPage2BtnBg.depth = 5;

        mPage3BtnBg.color = new Color(120f / 255f, 120f / 255f, 120f / 255f, 1f);
        mPage3BtnBg.spriteName = "PageBtn";
        mPage3BtnBg.depth = -1;

        mPage4BtnBg.color = new Color(120f / 255f, 120f / 255f, 120f / 255f, 1f);
        mPage4BtnBg.spriteName = "PageBtn";
        mPage4BtnBg.depth = -1;

        mPage1Obj.SetActive(true);
        mPage2Obj.SetActive(false);
        mPage3Obj.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            if (i == mNowShowTeamIdx)
            {
                mPVPTeamAy[i].gameObject.SetActive(true);
            }
            else
            {
                mPVPTeamAy[i].gameObject.SetActive(false);
            }
        }
        mFPVPTeam.gameObject.SetActive(false);
        mDPVPTeam.gameObject.SetActive(false);
        SetListFrame(1);
        SetContent(mTempPVPTeamAy[1].DataAy, 0);
        mPanel.Refresh();
    }
    /// <summary>
    /// 戰術組合介面第三頁(攻擊隊三)
    /// </summary>
    void Page1Event_3()
    {
        // Same as Page1Event_1 for the third team's working copy.
        mState = ePVPTeam.PVPTeam;
        mNowShowTeamIdx = 2;

        mPage1BtnBg.color = new Color(120f / 255f, 120f / 255f, 120f / 255f, 1f);
        mPage1BtnBg.spriteName = "PageBtn";
        mPage1BtnBg.depth = -1;

        mPage2BtnBg.color = new Color(120f / 255f, 120f / 255f, 120f / 255f, 1f);
        mPage2BtnBg.spriteName = "PageBtn";
        mPage2BtnBg.depth = -1;

        mPage3BtnBg.color = new Color(1f, 1f, 1f, 1f);
        mPage3BtnBg.spriteName = "PageBtn2";
        mPage3BtnBg.depth = 5;

        mPage4BtnBg.color = new Color(120f / 255f, 120f / 255f, 120f / 255f, 1f);
        mPage4BtnBg.spriteName = "PageBtn";
        mPage4BtnBg.depth = -1;

        mPage1Obj.SetActive(true);
        mPage2Obj.SetActive(false);
        mPage3Obj.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            if (i == mNowShowTeamIdx)
            {
                mPVPTeamAy[i].gameObject.SetActive(true);
            }
            else
            {
                mPVPTeamAy[i].gameObject.SetActive(false);
            }
        }
        mFPVPTeam.gameObject.SetActive(false);
        mDPVPTeam.gameObject.SetActive(false);
        SetListFrame(1);
        SetContent(mTempPVPTeamAy[2].DataAy, 0);
        mPanel.Refresh();
    }
    /// <summary>
    /// 戰術組合介面第四頁(境主迎擊裁)
    /// </summary>
    void Page2Event()
    {
        // mNowShowTeamIdx is left as it was, so switching back to an attack tab through SwitchBtn
        // reopens the last team.
        mState = ePVPTeam.DBattleTeam;
        mPage1BtnBg.color = new Color(120f / 255f, 120f / 255f, 120f / 255f, 1f);
        mPage1BtnBg.spriteName = "PageBtn";
        mPage1BtnBg.depth = -1;

        mPage2BtnBg.color = new Color(120f / 255f, 120f / 255f, 120f / 255f, 1f);
        mPage2BtnBg.spriteName = "PageBtn";
        mPage2BtnBg.depth = -1;

        mPage3BtnBg.color = new Color(120f / 255f, 120f / 255f, 120f / 255f, 1f);
        mPage3BtnBg.spriteName = "PageBtn";
        mPage3BtnBg.depth = -1;

        mPage4BtnBg.color = new Color(1f, 1f, 1f, 1f);
        mPage4BtnBg.spriteName = "PageBtn2";
        mPage4BtnBg.depth = 5;

        mPage1Obj.SetActive(false);
        mPage2Obj.SetActive(true);
        mPage3Obj.SetActive(false);


        // All three attack containers hide and the ten-slot DBattleTeam container shows.
        mPVPTeamAy[0].gameObject.SetActive(false);
        mPVPTeamAy[1].gameObject.SetActive(false);
        mPVPTeamAy[2].gameObject.SetActive(false);
        mFPVPTeam.gameObject.SetActive(false);
        mDPVPTeam.gameObject.SetActive(true);



        // Layout 2 hides the formation texts and moves the list down; totals come from the live
        // DBattleTeam, with the 1.5 times cost limit.
        SetListFrame(2);
        SetContent(GManData.mPlayer.DBattleTeam, 0);
        mPanel.Refresh();
    }

    /// <summary>
    /// 戰術組合主介面第五頁(友軍隊伍)
    /// </summary>
    void Page3Event()
    {
        // Tab visuals are left untouched; PVPShowUI has hidden the tabs before calling this.
        mState = ePVPTeam.PVPTeam;

        mPage1Obj.SetActive(false);
        mPage2Obj.SetActive(false);
        mPage3Obj.SetActive(true);


        for (int i = 0; i < 3; i++)
        {
            if (i == mNowShowTeamIdx)
            {
                mPVPTeamAy[i].gameObject.SetActive(true);
            }
            else
            {
                mPVPTeamAy[i].gameObject.SetActive(false);
            }

        }

        // The friend container shows slightly lower than the origin, under the shown attack team.
        mFPVPTeam.gameObject.SetActive(true);
        Extension.LocalPostion(mFPVPTeam, new Vector3(0f, -9.357546f, 0f));
        mDPVPTeam.gameObject.SetActive(false);

        SetListFrame(2);
        // iKind 1 adds the selected friend to the totals, so the shown cost includes friend
        // monsters measured against LeadPower.
        SetContent(mTempPVPTeamAy[mNowShowTeamIdx].DataAy, 1);
        mPanel.Refresh();
    }

    /// <summary>
    /// 設定畫面依照PageMode調動各個元件
    /// </summary>
    /// <param name="iPage">1戰術、2域地</param>
    void SetListFrame(int iPage)
    {
        // Values other than 1 or 2 change nothing.
        if (iPage == 1)
        {
            mFormationWord.gameObject.SetActive(true);
            mFormationName.gameObject.SetActive(false);
            mFormationContent.gameObject.SetActive(true);
            mWhiteFrameObj.gameObject.SetActive(true);
            Extension.LocalPostion(mListFrameObj, new Vector3(0f, 0f, 215f));
        }
        else if (iPage == 2)
        {
            mFormationWord.gameObject.SetActive(false);
            mFormationName.gameObject.SetActive(false);
            mFormationContent.gameObject.SetActive(false);
            mWhiteFrameObj.gameObject.SetActive(false);
            Extension.LocalPostion(mListFrameObj, new Vector3(0f, -99f, 215f));
        }
    }


    /// <summary>
    /// 開始作戰
    /// </summary>
    void StartWarEvent()
    {
        // A manual start clears SiegePvEAuto before requesting the stage at NPID.
        PuzzleConst.SiegePvEAuto = false;
        GMsgWar.Send_IntoSiegeWar_Msg(GManData.mPlayer.NPID, false);
    }

    /// <summary>
    /// 開始自動作戰
    /// </summary>
    public void StartAutoWarEvent()
    {
        // mStartWarKind 0 matches no case, so the button does nothing until ButtonPosAdjustment
        // has run.
        switch (mStartWarKind)
        {
            case 1:
                {
                    // Kind 1 needs player level of at least LvAutoSinglePvE; with a limit of 20, a
                    // level 19 player gets the message and nothing is sent.
                    if (GManData.mPlayer.LV < PuzzleConst.LvAutoSinglePvE)
                    {
                        string tWTStr;
                        tWTStr = string.Format(TUITextManager.Self.GetUIText(200436), PuzzleConst.LvAutoSinglePvE);
                        MInfoBox.Self.ShowMessage(tWTStr, string.Empty);
                        return;
                    }
                    PuzzleConst.SiegePvEAuto = true;
                    GMsgWar.Send_IntoSiegeWar_Msg(GManData.mPlayer.NPID, false);
                    break;
                }
            case 2:
                {
                    // Kind 2 needs NPID2 above NPID. Its cost, WAAy entries before the first zero
                    // times 3, must not exceed the diamonds: a cost of 6 against 5 diamonds shows
                    // the message and stops.
                    if (GManData.mPlayer.NPID2 <= GManData.mPlayer.NPID)
                    {
                        string tWTStr;
                        tWTStr = TUITextManager.Self.GetUIText(200438);
                        MInfoBox.Self.ShowMessage(tWTStr, string.Empty);
                        return;
                    }
                    TFilePushMapWarC tFilePushMapWarC = TFilePushWar.Self.mData.FindData(GManData.mPlayer.NPID);
                    byte tCostCount = 0;
                    for (int i = 0; i < tFilePushMapWarC.WAAy.Length; i++)
                    {
                        if (tFilePushMapWarC.WAAy[i] == 0)
                            break;
                        tCostCount++;
                    }
                    tCostCount = (byte)(tCostCount * 3);
                    if (tCostCount > GManData.mPlayer.KeepData.Diamond)
                    {
                        string tWTStr;
                        tWTStr = string.Format(TUITextManager.Self.GetUIText(200437), tCostCount);
                        MInfoBox.Self.ShowMessage(tWTStr, string.Empty);
                        return;
                    }
                    // Kind 2 leaves SiegePvEAuto off and passes true in the request, unlike the
                    // other two starts.
                    PuzzleConst.SiegePvEAuto = false;
                    GMsgWar.Send_IntoSiegeWar_Msg(GManData.mPlayer.NPID, true);
                    break;
                }
        }
    }

    /// <summary>
    /// 快速攻擊
    /// </summary>
    public void QuickRaidEvent()
    {
        // Only the request is sent; no team data goes with it.
        GMsgWar.Send_QuickRaid_Msg();
    }


    #region 離開

    /// <summary>
    /// 離開自己
    /// </summary>
    public void ToGameProcess()
    {
        // Calls the base UnShow and resets the black frame itself, giving the same result as the
        // override; NPCs are shown again only when MNpcManager exists.
        base.UnShow();
        TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
        Extension.LocalPostion(TMainUIManger.Self.mUI.mBlackFrame, new Vector3(-454.7236f, 670.0883f, 0));
        if (MNpcManager.Self != null)
        {
            MNpcManager.Self.Visible(true);
        }

        TMainUIManger.Self.mUI.RetrunBack(TMainUIManger.Self.mUI.gameObject, "ToGame");
    }
    #endregion

    #region 換人
    /// <summary>
    /// 換成怪物
    /// </summary>
    void ChangeToMonster()
    {
        // A negative mItemIdx means the list returned with no monster, so the selected slot is
        // emptied; an attack team's leader slot (0) is kept.
        if (mItemIdx < 0)
        {
            // An attack team's leader slot can't be emptied; the screen just reopens unchanged.
            if (mState == ePVPTeam.PVPTeam && mSelectIdx == 0)
            {
                SoldierListToPVPTeamBuild();
                return;
            }
            if (mState == ePVPTeam.PVPTeam)
            {
                mTempPVPTeamAy[mNowShowTeamIdx].DataAy[mSelectIdx] = 0;
                mIsPVPChangeData = true;

                // Any attack team change in SiegePvE mode raises mIsWeapChange on the main UI.
                if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
                {
                    TMainUIManger.Self.mUI.mIsWeapChange = true;
                }

            }

            else
            {
                // DBattleTeam is emptied in place, and the DBattleTeam leader slot may be emptied
                // too.
                GManData.mPlayer.DBattleTeam[mSelectIdx] = 0;
                mIsDBChangeData = true;
            }
            SoldierListToPVPTeamBuild();
            return;
        }
        // Converts to stored form: item index 8 becomes 9.
        ushort tChangeIdx = (ushort)(mItemIdx + 1);
        ushort[] tUseMonAy;
        if (mState == ePVPTeam.PVPTeam)
        {
            tUseMonAy = mTempPVPTeamAy[mNowShowTeamIdx].DataAy;
        }
        else
        {
            tUseMonAy = GManData.mPlayer.DBattleTeam;
        }
        // A monster already anywhere in the team, the chosen slot included, is rejected and
        // nothing changes. Team 4, 9, 0, 0, 0 with mItemIdx 8 gives 9, already present, so the
        // screen just reopens.
        for (int i = 0; i < tUseMonAy.Length; i++)
        {
            if (tUseMonAy[i] == tChangeIdx)
            {
                Debug.Log("不能使用同一隻的武將出征");
                SoldierListToPVPTeamBuild();
                return;
            }
        }
        if (mState == ePVPTeam.PVPTeam)
        {
            mTempPVPTeamAy[mNowShowTeamIdx].DataAy[mSelectIdx] = tChangeIdx;
            mIsPVPChangeData = true;
            if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
            {
                TMainUIManger.Self.mUI.mIsWeapChange = true;
            }

        }
        else
        {
            GManData.mPlayer.DBattleTeam[mSelectIdx] = tChangeIdx;
            mIsDBChangeData = true;
        }
        SoldierListToPVPTeamBuild();
    }
    #endregion

    #region 同步資料
    /// <summary>
    /// 切換隊伍
    /// </summary>
    public void ChangePVPTeamData(byte iIndex)
    {
        // Copies the working team's values into the player's saved array; indices other than 1 or
        // 2 go to PvPTeam. The two arrays stay separate objects.
        if (iIndex == 1)
        {
            Array.Copy(mTempPVPTeamAy[iIndex].DataAy, GManData.mPlayer.PvPTeam2, mTempPVPTeamAy[iIndex].DataAy.Length);
        }
        else if (iIndex == 2)
        {
            Array.Copy(mTempPVPTeamAy[iIndex].DataAy, GManData.mPlayer.PvPTeam3, mTempPVPTeamAy[iIndex].DataAy.Length);
        }
        else
        {
            Array.Copy(mTempPVPTeamAy[iIndex].DataAy, GManData.mPlayer.PvPTeam, mTempPVPTeamAy[iIndex].DataAy.Length);
        }
    }

    /// <summary>
    /// 切換域地隊伍
    /// </summary>
    public void ChangeDBTeamData()
    {
        // A copy, kept for ResetDBTeamData's roll back.
        mTempDBTeam = (ushort[])GManData.mPlayer.DBattleTeam.Clone();
    }

    /// <summary>
    /// 檢查隊伍資料並重設內容
    /// </summary>
    public void ResetPVPTeamData()
    {
        // Compares each working team slot by slot with its saved array; the first mismatch starts
        // SetPVPSoldierContent for that team and stops comparing it.
        for (int i = 0; i < mTempPVPTeamAy.Length; i++)
        {
            for (int j = 0; j < mTempPVPTeamAy[i].DataAy.Length; j++)
            {
                ushort[] tSavedTeam;
                if (i == 1)
                {
                    tSavedTeam = GManData.mPlayer.PvPTeam2;
                }
                else if (i == 2)
                {
                    tSavedTeam = GManData.mPlayer.PvPTeam3;
                }
                else
                {
                    tSavedTeam = GManData.mPlayer.PvPTeam;
                }
                if (mTempPVPTeamAy[i].DataAy[j] != tSavedTeam[j])
                {
                    MGameSys.DoStartCoroutine(ResetSoldierPic(i));
                    break;
                }
            }
            // The temporary teams become copies of the player arrays again.
            mTempPVPTeamAy[0].DataAy = (ushort[])GManData.mPlayer.PvPTeam.Clone();
            mTempPVPTeamAy[1].DataAy = (ushort[])GManData.mPlayer.PvPTeam2.Clone();
            mTempPVPTeamAy[2].DataAy = (ushort[])GManData.mPlayer.PvPTeam3.Clone();
        }
    }

    /// <summary>
    /// Wraps SetPVPSoldierContent so ResetPVPTeamData can start it with an int index.
    /// </summary>
    IEnumerator ResetSoldierPic(int iIndex)
    {
        yield return MGameSys.DoStartCoroutine(SetPVPSoldierContent((byte)iIndex));
    }

    /// <summary>
    /// 檢查域哪隊伍資料並重設內容
    /// </summary>
    public void ResetDBTeamData()
    {
        // Copies the snapshot back as a new array, so the snapshot stays intact for a further
        // reset.
        GManData.mPlayer.DBattleTeam = (ushort[])mTempDBTeam.Clone();
    }

    /// <summary>
    /// 切換顯示隊伍DATA內容
    /// </summary>
    public void ChangePVPTeamShowIdxData()
    {
        // Stores the shown tab locally; ChangeTeamFinish compares against this value before
        // sending the tab change.
        GManData.mPlayer.PvPTeamIDX = mNowShowTeamIdx;

        if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
        {
            TMainUIManger.Self.mUI.mIsWeapChange = true;
        }

    }


    void TeamAllUnload()
    {
        // On attack pages every team, not just the shown one, loses all slots except the leader's
        // slot 0. On the DBattleTeam page slot 0 is kept as well.
        if (mState == ePVPTeam.PVPTeam)
        {
            for (int i = 0; i < mTempPVPTeamAy.Length; i++)
            {
                for (int j = 1; j < mTempPVPTeamAy[i].DataAy.Length; j++)
                {
                    mTempPVPTeamAy[i].DataAy[j] = 0;
                }
            }
            mIsPVPChangeData = true;
        }
        else
        {
            for (int i = 1; i < GManData.mPlayer.DBattleTeam.Length; i++)
            {
                GManData.mPlayer.DBattleTeam[i] = 0;
            }
            mIsDBChangeData = true;
        }
        // Redraws the pictures and reselects the page so the totals match the cleared teams.
        MGameSys.DoStartCoroutine(SetNowTeamContent());

    }

    IEnumerator SetNowTeamContent()
    {
        // Pictures for the shown team and DBattleTeam are redrawn first, then the page event
        // reruns SetContent.
        yield return MGameSys.DoStartCoroutine(SetPVPSoldierContent(mNowShowTeamIdx));
        yield return MGameSys.DoStartCoroutine(SetDPVPSoldierContent());
        if (mState == ePVPTeam.PVPTeam)
        {
            SwitchBtn(mNowShowTeamIdx);
        }
        else
        {
            Page2Event();
        }
    }

    void ChoiceTeamMonster()
    {
        // Opens the soldier list for whole-team picking; ShowUI and the other editing layouts pass
        // this name to BackBtn.
        TSoldierListManager.Self.mUI.gameObject.SetActive(true);
        UnShow();
        TMainUIManger.Self.mUI.RetrunBack(TSoldierListManager.Self.mUI.gameObject, "PVPTeamBuildToSoldierListForTeam");
    }

    /// <summary>
    /// iIdxAy holds zero-based item indices, and its length must not exceed the team length. The
    /// team is cleared first, so slots beyond iIdxAy stay empty.
    /// </summary>
    public void ChangeTeamData(int[] iIdxAy)
    {
        // Attack pages write the shown working team; DBattleTeam pages write the player's array in
        // place.
        if (mState == ePVPTeam.PVPTeam)
        {
            for (int i = 0; i < mTempPVPTeamAy[mNowShowTeamIdx].DataAy.Length; i++)
            {
                mTempPVPTeamAy[mNowShowTeamIdx].DataAy[i] = 0;
            }
            for (int i = 0; i < iIdxAy.Length; i++)
            {
                // Stored form is index plus one: iIdxAy of 3, 7 on a five-slot team gives 4, 8, 0,
                // 0, 0.
                mTempPVPTeamAy[mNowShowTeamIdx].DataAy[i] = (ushort)(iIdxAy[i] + 1);
            }
            mIsPVPChangeData = true;
            // As in ChangeToMonster, a SiegePvE change raises mIsWeapChange on the main UI.
            if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
            {
                TMainUIManger.Self.mUI.mIsWeapChange = true;
            }
        }
        else
        {
            for (int i = 0; i < GManData.mPlayer.DBattleTeam.Length; i++)
            {
                GManData.mPlayer.DBattleTeam[i] = 0;
            }
            for (int i = 0; i < iIdxAy.Length; i++)
            {
                GManData.mPlayer.DBattleTeam[i] = (ushort)(iIdxAy[i] + 1);
            }
            mIsDBChangeData = true;
        }
    }

    /// <summary>
    /// Returns true when any attack team has five or more empty slots. In a five-slot team that
    /// means fully empty: 3, 0, 0, 0, 0 passes and 0, 0, 0, 0, 0 fails. The two return methods
    /// refuse to leave while it is true.
    /// </summary>
    public bool CheckSoldierID()
    {
        int tEmptyCount;
        bool tHasEmptyTeam = false;
        for (int i = 0; i < mTempPVPTeamAy.Length; i++)
        {
            tEmptyCount = 0;
            for (int j = 0; j < mTempPVPTeamAy[i].DataAy.Length; j++)
            {
                if (mTempPVPTeamAy[i].DataAy[j] == 0)
                {
                    tEmptyCount++;
                }
                if (tEmptyCount >= 5)
                {
                    tHasEmptyTeam = true;
                }
            }
        }
        return tHasEmptyTeam;

    }
    #endregion
}

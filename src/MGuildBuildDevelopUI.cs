/*
 * A Unity UI panel that shows one guild building's level, build progress and 3D model, and lets
 * the player develop the building or add builds to it. Init wires the two buttons and the touch
 * target for the model. SetNowBuilding then picks the building kind, and ToGuildBuildDevelop fills
 * the text through SetContent and loads the model through the BuildGuildBuildings coroutine. Each
 * button handler checks its preconditions against GManData and the table managers, then opens a
 * confirmation box; the box's OK sends a guild-build message with code 2 to develop or code 1 to
 * build. Results come back through DevelopSeccess and BuildSeccess, which update the static
 * per-kind exp counters and player fields, then refresh this panel and the lobby map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One panel serves one building at a time: mBuildingKind selects which building every lookup, text
/// and model refers to.
/// </summary>
public class MGuildBuildDevelopUI : MBaseUI
{
    /// <summary>
    /// SetNowBuilding must set this before ToGuildBuildDevelop, because SetContent, the button
    /// checks and the model loading all read it.
    /// </summary>
    private eBuildingKind mBuildingKind;
    /// <summary>
    /// Loaded model, parented under mBuildingEvent. It stays null when nothing is loaded: at level
    /// 0, with no bundle name, when the panel is inactive, or when the guild map is not current.
    /// </summary>
    private GameObject mBuildingObj;
    private TextMesh mDevelopState;
    private TextMesh mDevelopPrice;
    private TextMesh mDevelopCompetence;
    private TextMesh mBuildCount;
    private TextMesh mBuildPrice;
    private TextMesh mBuildingName;
    private TextMesh mBuildingLv;
    private TextMesh mPlayerGranary;
    private TextMesh mBuildPercent;
    /// <summary>
    /// Build progress per building kind. These are static, so values stored by BuildSeccess are
    /// kept while the panel is hidden, and GetBuildingPercent reads them. DevelopSeccess resets a
    /// kind to 0 when it levels up.
    /// </summary>
    public static int mWeaponExp;
    public static int mMilitaryExp;
    public static int mPharmacyExp;
    public static int mWineExp;
    private UISlider mExpBar;
    /// <summary>
    /// Set when this client confirms a build, so that BuildSeccess shows the success message once
    /// for the player's own request.
    /// </summary>
    private bool mIsSelfBuild;
    private UISprite mWild;
    private UIEventListener mBuildingEvent;
    /// <summary>
    /// Cleared while the model is pressed, so Update's automatic spin does not fight a drag.
    /// </summary>
    private bool mBuildingCanRotate;
    /// <summary>
    /// Must run once before use. It finds child widgets by path, registers each text mesh with
    /// TDynamicTextManager, and creates the touch target for the model.
    /// </summary>
    public void Init()
    {
        mIsSelfBuild = false;
        mBuildingCanRotate = true;
        //發展
        UIButtonMessage lBtn = this.AddComponent<UIButtonMessage>("Frame/Frame/Frame_1");
        lBtn.trigger = UIButtonMessage.Trigger.OnClick;
        lBtn.target = gameObject;
        lBtn.functionName = "DevelopBtnEvent";
        mDevelopState = lBtn.GetComponent<TextMesh>("Word_1");
        TDynamicTextManager.Self.AddFont(mDevelopState);
        mDevelopPrice = lBtn.GetComponent<TextMesh>("Word_2");
        TDynamicTextManager.Self.AddFont(mDevelopPrice);
        mDevelopCompetence = lBtn.GetComponent<TextMesh>("Word_3");
        TDynamicTextManager.Self.AddFont(mDevelopCompetence);

        // The collider lets the frame receive clicks; its size and center are in the frame's local
        // units.
        BoxCollider lCollider = lBtn.AddComponent<BoxCollider>();
        lCollider.size = new Vector3(600, 130, 1);
        lCollider.center = new Vector3(170, 0, -10);

        //增派
        UIButtonMessage lBtn1 = this.AddComponent<UIButtonMessage>("Frame/Frame/Frame_2");
        lBtn1.trigger = UIButtonMessage.Trigger.OnClick;
        lBtn1.target = gameObject;
        lBtn1.functionName = "BuildBtnEvent";
        mBuildCount = lBtn1.GetComponent<TextMesh>("Word_1");
        TDynamicTextManager.Self.AddFont(mBuildCount);
        mBuildPrice = lBtn1.GetComponent<TextMesh>("Word_2");
        TDynamicTextManager.Self.AddFont(mBuildPrice);

        lCollider = lBtn1.AddComponent<BoxCollider>();
        lCollider.size = new Vector3(600, 130, 1);
        lCollider.center = new Vector3(170, 0, -10);
        mBuildingName = this.GetComponent<TextMesh>("Pic/Word_Title");
        TDynamicTextManager.Self.AddFont(mBuildingName);
        mBuildingLv = this.GetComponent<TextMesh>("Pic/Word_1");
        TDynamicTextManager.Self.AddFont(mBuildingLv);
        mPlayerGranary = this.GetComponent<TextMesh>("Pic/Word_2");
        TDynamicTextManager.Self.AddFont(mPlayerGranary);
        mBuildPercent = this.GetComponent<TextMesh>("Pic/Word_3");
        TDynamicTextManager.Self.AddFont(mBuildPercent);

        mExpBar = this.GetComponent<UISlider>("Pic/Bar");

        mWild = this.GetComponent<UISprite>("Pic/Pic");
        // A new child under Pic with a large box collider. It is both the parent of the loaded
        // model and the target for the press and drag events that rotate it.
        mBuildingEvent = new GameObject("Building").AddComponent<UIEventListener>();
        mBuildingEvent.transform.parent = this.FindChild("Pic");
        mBuildingEvent.LocalPostion(Vector3.zero);
        mBuildingEvent.LocalScale(Vector3.one);

        lCollider = mBuildingEvent.AddComponent<BoxCollider>();
        lCollider.size = new Vector3(250, 200, 500);
        lCollider.center = new Vector3(420, 100, -200);
        mBuildingEvent.onPress = BuildingOnPress;
        mBuildingEvent.onDrag = BuildingOnDrag;
        // Disabling the draggable panel keeps the button frame from being dragged.
        this.GetComponent<UIDraggablePanel>("Frame").enabled = false;
    }

    public void Free()
    {
        Destroy(gameObject);
    }

    public void SetNowBuilding(eBuildingKind iBuildingKind)
    {
        mBuildingKind = iBuildingKind;
    }

    /// <summary>
    /// The old model is destroyed first to force a fresh load, because BuildGuildBuildings keeps an
    /// existing model unless the level is 3, 5, 7 or 9.
    /// </summary>
    public void ToGuildBuildDevelop()
    {
        if (mBuildingObj != null)
        {
            Destroy(mBuildingObj);
            mBuildingObj = null;
        }
        SetContent();
        StartCoroutine(BuildGuildBuildings(mBuildingKind));
        // Marks this panel as the current UI and sets up the back button. The button calls
        // GuildBuildDevelopToGuildBuildMenu by name and is titled with the building name.
        TMainUIManger.Self.mUI.mNowUI = this;
        Show();
        TMainUIManger.Self.BackBtn("GuildBuildDevelopToGuildBuildMenu", gameObject, GetBuildingName());
    }

    /// <summary>
    /// Called by name from the back button; it hides this panel, reactivates the guild build menu
    /// and hands it to RetrunBack.
    /// </summary>
    private void GuildBuildDevelopToGuildBuildMenu()
    {
        UnShow();
        TGuildBuildMenuManager.Self.mUI.gameObject.SetActive(true);
        TMainUIManger.Self.mUI.RetrunBack(TGuildBuildMenuManager.Self.mUI.gameObject, "ToGuildBuildMenu");
    }

    //刷新UI
    public void SetContent()
    {
        // Level 10 is treated as the maximum throughout this class; at level 10 this line reads
        // "LV Max" instead of the number.
        byte lBuildingLv = GManData.GetGuildBuildingLv(mBuildingKind);
        mBuildingName.text = GetBuildingName().ToHtmlColor("#FFFF99");
        if (lBuildingLv >= 10)
        {
            mBuildingLv.text = GetBuildingName() + TUITextManager.Self.GetUIText(200162) + ":LV " + "Max";
        }
        else
        {
            mBuildingLv.text = GetBuildingName() + TUITextManager.Self.GetUIText(200162) + ":LV " + lBuildingLv.ToString();
        }
        // Looks for the player's own entry among the guild members. If no entry matches,
        // mPlayerGranary keeps its previous text.
        foreach (TMemberType lMember in GManData.GuildData.Member)
        {
            if (lMember.mManID == GManData.mPlayer.ManID)
            {
                //我的穀倉
                mPlayerGranary.text = TUITextManager.Self.GetUIText(201012) + ":" + lMember.mAllGranary.ToString();
                break;
            }
        }
        //建設度狀態
        SetBuildingExp();
        //荒地與建築物切換
        if (lBuildingLv > 0)
        {
            mWild.gameObject.SetActive(false);
        }
        else
        {
            mWild.gameObject.SetActive(true);
        }
        //發展資訊
        if (lBuildingLv == 0) //尚未發展
        {
            mDevelopState.text = (TUITextManager.Self.GetUIText(200997) + ":" + TUITextManager.Self.GetUIText(200998)).ToHtmlColor("#FFFF99");
            // The upgrade table is indexed by the current level, so at level 0 this shows the cost
            // of the first upgrade.
            mDevelopPrice.text = string.Format(TUITextManager.Self.GetUIText(201000), TGuildUpgradeManager.Self.GetData(lBuildingLv).BuildUpgradeGranary);
        }
        else if (lBuildingLv >= 10) //已經10等
        {
            mDevelopState.text = (TUITextManager.Self.GetUIText(200997) + ":" + TUITextManager.Self.GetUIText(201017)).ToHtmlColor("#FFFF99");
            mDevelopPrice.text = string.Empty;
        }
        else if (GetBuildingPercent() >= 1) //已達百分之百
        {
            mDevelopState.text = (TUITextManager.Self.GetUIText(200997) + ":" + TUITextManager.Self.GetUIText(201011)).ToHtmlColor("#FFFF99");
            mDevelopPrice.text = string.Format(TUITextManager.Self.GetUIText(201003), TGuildUpgradeManager.Self.GetData(lBuildingLv).BuildUpgradeGranary);
        }
        else
        {
            mDevelopState.text = (TUITextManager.Self.GetUIText(200997) + ":" + TUITextManager.Self.GetUIText(200999)).ToHtmlColor("#FFFF99");
            mDevelopPrice.text = string.Format(TUITextManager.Self.GetUIText(201003), TGuildUpgradeManager.Self.GetData(lBuildingLv).BuildUpgradeGranary);
        }
        mDevelopCompetence.text = TUITextManager.Self.GetUIText(201001).ToHtmlColor("#66FFFF");
        //增派資訊
        byte lBuildCount = GManData.mPlayer.OrgBCount;
        mBuildCount.text = (TUITextManager.Self.GetUIText(201005) + ":" + (lBuildCount.ToString() + "/20")).ToHtmlColor("#FFFF99");
        if (lBuildCount >= 20)
        {
            mBuildPrice.text = TUITextManager.Self.GetUIText(201015);
        }
        else if (lBuildCount < 5)
        {
            mBuildPrice.text = string.Format(TUITextManager.Self.GetUIText(201006), TGuildBuildTimesManager.Self.GetData(lBuildCount).BuildMoney,
                TGuildBuildTimesManager.Self.GetData(lBuildCount).BuildGranary,
                TGuildBuildTimesManager.Self.GetData(lBuildCount).BuildContribute);
        }
        else
        {
            mBuildPrice.text = string.Format(TUITextManager.Self.GetUIText(201007), TGuildBuildTimesManager.Self.GetData(lBuildCount).BuildDiamond,
                TGuildBuildTimesManager.Self.GetData(lBuildCount).BuildGranary,
                TGuildBuildTimesManager.Self.GetData(lBuildCount).BuildContribute);
        }
        // The price text goes through ToNewline with 50 for TAI, EN and KR, and with 34 for any
        // other language.
        if (CSystem.cLanguage == "TAI")
        {
            mBuildPrice.text = mBuildPrice.text.ToNewline(50);
        }
        else if (CSystem.cLanguage == "EN" || CSystem.cLanguage == "KR")
        {
            mBuildPrice.text = mBuildPrice.text.ToNewline(50);
        }
        else
        {
            mBuildPrice.text = mBuildPrice.text.ToNewline(34);
        }
    }

    //發展(升級)按鈕事件
    private void DevelopBtnEvent(GameObject iObj)
    {
        //首先判斷是否會長

        if (GManData.GuildData.ChairManID != GManData.mPlayer.ManID)
        {
            // Only the guild chairman may develop. Every check below shows a message and returns,
            // so the confirmation box appears only after all of them pass.
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200817), TUITextManager.Self.GetUIText(200156));
            return;
        }
        if (GManData.GetGuildBuildingLv(mBuildingKind) >= 10) //是否10級了
        {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(201017), TUITextManager.Self.GetUIText(200156));
            return;
        }
        if (GetBuildingPercent() < 1) //是否未滿
        {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(201021), TUITextManager.Self.GetUIText(200156));
            return;
        }
        // Example: a building at level 3 in a guild at level 3 is refused; the guild must reach
        // level 4 first.
        if (GManData.GetGuildBuildingLv(mBuildingKind) >= GManData.GuildData.LV) //公會等級是否小於建築物等級 
        {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(201057), TUITextManager.Self.GetUIText(200156));
            return;
        }
        if (GManData.GuildData.Granary < TGuildUpgradeManager.Self.GetData(GManData.GetGuildBuildingLv(mBuildingKind)).BuildUpgradeGranary) //公會倉庫是否足夠
        {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(201020), TUITextManager.Self.GetUIText(200156));
            return;
        }

        // Nothing is sent until the player confirms. DevelopOkEvent is the OK callback, and no
        // callback is given for the other button.
        MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.TwoBtn, TUITextManager.Self.GetUIText(100001), TUITextManager.Self.GetUIText(100002), string.Empty,
                string.Format(TUITextManager.Self.GetUIText(201022), TGuildUpgradeManager.Self.GetData(GManData.GetGuildBuildingLv(mBuildingKind)).BuildUpgradeGranary, GetBuildingName()), DevelopOkEvent, null, false));
    }

    //發展確認
    private void DevelopOkEvent()
    {
        // Code 2 requests development. The new level is applied later, when it arrives through
        // DevelopSeccess.
        GMsgGuild.Send_GuildBuild_Msg(2, (byte)mBuildingKind);
    }

    //發展成
    public void DevelopSeccess(eBuildingKind iBuildKind, byte iBuildLv)
    {
        // Levels above 10 are ignored. On a level-up, the kind's exp is reset to 0 and the
        // matching player level field is set; a kind outside the four known ones returns without
        // further work.
        if (iBuildLv > 10)
        {
            return;
        }
        switch (iBuildKind)
        {
            case eBuildingKind.Weapon:
                mWeaponExp = 0;
                GManData.mPlayer.ATKLV = iBuildLv;
                break;
            case eBuildingKind.Pharmacy:
                mPharmacyExp = 0;
                GManData.mPlayer.HPLV = iBuildLv;
                break;
            case eBuildingKind.Military:
                mMilitaryExp = 0;
                GManData.mPlayer.RHPLV = iBuildLv;
                break;
            case eBuildingKind.Wine:
                mWineExp = 0;
                GManData.mPlayer.ENGLV = iBuildLv;
                break;
            default:
                return;
        }
        // Refreshes this panel if it shows that kind. When the guild map is current, it also
        // rebuilds that building on the lobby map.
        UpgradeUIBuilding(iBuildKind);
        if (MLobbyMap.sNowMapState == eMap.Guild)
        {
            MGameSys.DoStartCoroutine(MLobbyMap.Self.BuildGuildBuildings(iBuildKind));
        }
    }

    public void UpgradeUIBuilding(eBuildingKind iBuildKind)
    {
        // Does nothing while the panel is hidden; BuildGuildBuildings would also return early in
        // that case.
        if (gameObject.activeSelf == false)
        {
            return;
        }
        if (iBuildKind == mBuildingKind)
        {
            // The coroutine keeps the existing model except at levels 3, 5, 7 and 9, so only
            // level-ups to those levels swap the model here.
            StartCoroutine(BuildGuildBuildings(iBuildKind));
            SetContent();
        }
    }

    //增派(蓋建築物)按鈕事件
    private void BuildBtnEvent()
    {
        // Same early-return pattern as development. The building must be below level 10, the
        // player below 20 builds, and progress not yet full; then money, personal granary and
        // diamonds are each checked against the row for the current build count.
        if (GManData.GetGuildBuildingLv(mBuildingKind) >= 10) //是否10級了
        {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(201017), TUITextManager.Self.GetUIText(200156));
            return;
        }
        if (GManData.mPlayer.OrgBCount >= 20) //增派次數是否到20次
        {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(201015), TUITextManager.Self.GetUIText(200156));
            return;
        }
        if (GetBuildingPercent() >= 1) //是否已滿
        {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(201019), TUITextManager.Self.GetUIText(200156));
            return;
        }
        //金錢是否足夠
        int lMoney = GManData.mPlayer.Money;
        if (lMoney < TGuildBuildTimesManager.Self.GetData(GManData.mPlayer.OrgBCount).BuildMoney)
        {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200650), TUITextManager.Self.GetUIText(200156));
            return;
        }
        //貢獻度是否足夠
        for (int i = 0; i < GManData.GuildData.Member.Length; i++)
        {
            if (GManData.GuildData.Member[i].mManID == GManData.mPlayer.ManID)
            {
                if (GManData.GuildData.Member[i].mAllGranary < TGuildBuildTimesManager.Self.GetData(GManData.mPlayer.OrgBCount).BuildGranary)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(201016), TUITextManager.Self.GetUIText(200156));
                    return;
                }
            }
        }
        //金融砖石是否足夠
        if ((long)GManData.mPlayer.KeepData.Diamond < TGuildBuildTimesManager.Self.GetData(GManData.mPlayer.OrgBCount).BuildDiamond)
        {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200044), TUITextManager.Self.GetUIText(200156));
            return;
        }
        //增建按鈕的介面
        byte lBuildCount = GManData.mPlayer.OrgBCount;
        // Below 5 builds the prompt quotes money, otherwise diamonds, which mirrors the price text
        // in SetContent.
        if (lBuildCount < 5)
        {
            MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.TwoBtn, TUITextManager.Self.GetUIText(100001), TUITextManager.Self.GetUIText(100002), string.Empty,
                    string.Format(TUITextManager.Self.GetUIText(201023), TGuildBuildTimesManager.Self.GetData(lBuildCount).BuildMoney, TGuildBuildTimesManager.Self.GetData(lBuildCount).BuildGranary, GetBuildingName()), BuildOkEvent, null, false));
        }
        else
        {
            MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.TwoBtn, TUITextManager.Self.GetUIText(100001), TUITextManager.Self.GetUIText(100002), string.Empty,
                    string.Format(TUITextManager.Self.GetUIText(201024), TGuildBuildTimesManager.Self.GetData(lBuildCount).BuildDiamond, TGuildBuildTimesManager.Self.GetData(lBuildCount).BuildGranary, GetBuildingName()), BuildOkEvent, null, false));
        }
    }

    //繼續增派
    private void BuildOkEvent()
    {
        // Code 1 requests one build. The flag is set after sending, so the matching BuildSeccess
        // shows a confirmation message.
        GMsgGuild.Send_GuildBuild_Msg(1, (byte)mBuildingKind);
        mIsSelfBuild = true;
    }

    //增派成
    public void BuildSeccess(eBuildingKind iBuildKind, byte iBuildCount, int iExp)
    {
        // Counts above 20 are ignored. The player's count and the kind's static exp are stored
        // even while the panel is hidden, so progress is correct the next time it opens.
        if (iBuildCount > 20)
        {
            return;
        }
        GManData.mPlayer.OrgBCount = iBuildCount;
        switch (iBuildKind)
        {
            case eBuildingKind.Weapon:
                mWeaponExp = iExp;
                break;
            case eBuildingKind.Pharmacy:
                mPharmacyExp = iExp;
                break;
            case eBuildingKind.Military:
                mMilitaryExp = iExp;
                break;
            case eBuildingKind.Wine:
                mWineExp = iExp;
                break;
            default:
                return;
        }
        if (gameObject.activeSelf == false)
        {
            return;
        }
        // The panel is refreshed and the message shown only when the result is for the building on
        // display. mIsSelfBuild is cleared so that later results do not repeat the message.
        if (iBuildKind == mBuildingKind)
        {
            SetContent();
            if (mIsSelfBuild)
            {
                mIsSelfBuild = false;
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(201025), TUITextManager.Self.GetUIText(200155));
            }
        }
    }

    //取得建築物名稱
    private string GetBuildingName()
    {
        // Returns an empty string for any kind other than the four known ones.
        string lResult = string.Empty;
        if (mBuildingKind == eBuildingKind.Weapon)
        {
            lResult = TUITextManager.Self.GetUIText(200987);
        }
        else if (mBuildingKind == eBuildingKind.Pharmacy)
        {
            lResult = TUITextManager.Self.GetUIText(200989);
        }
        else if (mBuildingKind == eBuildingKind.Military)
        {
            lResult = TUITextManager.Self.GetUIText(200990);
        }
        else if (mBuildingKind == eBuildingKind.Wine)
        {
            lResult = TUITextManager.Self.GetUIText(200988);
        }
        return lResult;
    }

    //取得建築物建設指數百分比
    private float GetBuildingPercent()
    {
        // Levels 0 and 10 report 1, meaning full: this lets development start at level 0 and
        // blocks building at level 10. Otherwise the result is the kind's exp divided by its
        // granary requirement for the current level, capped at 1. Example: exp 150 against a
        // requirement of 600 gives 0.25, and exp 700 gives 1.
        if (GManData.GetGuildBuildingLv(mBuildingKind) == 0 ||
            GManData.GetGuildBuildingLv(mBuildingKind) == 10)
        {
            return 1;
        }
        float lResult = 0;
        if (mBuildingKind == eBuildingKind.Weapon)
        {
            lResult = (float)mWeaponExp / ((float)TGuildUpgradeManager.Self.GetData(GManData.GetGuildBuildingLv(mBuildingKind)).WeaponGranary);
        }
        else if (mBuildingKind == eBuildingKind.Pharmacy)
        {
            lResult = (float)mPharmacyExp / ((float)TGuildUpgradeManager.Self.GetData(GManData.GetGuildBuildingLv(mBuildingKind)).PharmacyGranary);
        }
        else if (mBuildingKind == eBuildingKind.Military)
        {
            lResult = (float)mMilitaryExp / ((float)TGuildUpgradeManager.Self.GetData(GManData.GetGuildBuildingLv(mBuildingKind)).MilitaryGranary);
        }
        else if (mBuildingKind == eBuildingKind.Wine)
        {
            lResult = (float)mWineExp / ((float)TGuildUpgradeManager.Self.GetData(GManData.GetGuildBuildingLv(mBuildingKind)).WineGranary);
        }
        if (lResult >= 1)
        {
            return 1;
        }
        return lResult;
    }

    //升級到下一級需要的數量
    private int GetBuildingUpgradeNeedGranary()
    {
        // Same per-kind lookup as the divisor in GetBuildingPercent; returns 0 for any other kind.
        int lResult = 0;
        if (mBuildingKind == eBuildingKind.Weapon)
        {
            lResult = TGuildUpgradeManager.Self.GetData(GManData.GetGuildBuildingLv(mBuildingKind)).WeaponGranary;
        }
        else if (mBuildingKind == eBuildingKind.Pharmacy)
        {
            lResult = TGuildUpgradeManager.Self.GetData(GManData.GetGuildBuildingLv(mBuildingKind)).PharmacyGranary;
        }
        else if (mBuildingKind == eBuildingKind.Military)
        {
            lResult = TGuildUpgradeManager.Self.GetData(GManData.GetGuildBuildingLv(mBuildingKind)).MilitaryGranary;
        }
        else if (mBuildingKind == eBuildingKind.Wine)
        {
            lResult = TGuildUpgradeManager.Self.GetData(GManData.GetGuildBuildingLv(mBuildingKind)).WineGranary;
        }
        return lResult;
    }
    void Update()
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }
        // Spins the model at 20 degrees per second around its local y axis, unless a press on the
        // touch target has paused it.
        if (mBuildingObj != null && mBuildingCanRotate)
        {
            mBuildingObj.transform.localEulerAngles = new Vector3(mBuildingObj.transform.localEulerAngles.x, mBuildingObj.transform.localEulerAngles.y + Time.deltaTime * 20, mBuildingObj.transform.localEulerAngles.z);
        }
    }

    //刷新建設度
    public void SetBuildingExp()
    {
        // Shows the percentage with two decimals (for example, 0.25 becomes "25.00%") and sets the
        // slider to the same value between 0 and 1.
        mBuildPercent.text = (TUITextManager.Self.GetUIText(201013) + ":" + (GetBuildingPercent() * 100).ToString("f2") + "%").ToHtmlColor("#66FFFF");
        mExpBar.sliderValue = GetBuildingPercent();
    }

    //依建設度建造建築物
    public IEnumerator BuildGuildBuildings(eBuildingKind iBuildingKind)
    {
        // Loads nothing unless the guild map is current, the panel is active, the level is above 0
        // and a bundle name exists.
        if (MLobbyMap.sNowMapState != eMap.Guild)
        {
            yield break;
        }
        if (gameObject.activeSelf == false)
        {
            yield break;
        }
        if (GManData.GetGuildBuildingLv(iBuildingKind) == 0) //0級是沒有建築物的
        {
            yield break;
        }
        if (GManData.GetGuildBuildingBundleName(iBuildingKind) == string.Empty)
        {
            yield break;
        }
        // An existing model is replaced only at levels 3, 5, 7 and 9. At any other level the
        // existing model is kept and the coroutine stops.
        if (mBuildingObj != null)
        {
            switch (GManData.GetGuildBuildingLv(iBuildingKind))
            {
                case 3:
                case 5:
                case 7:
                case 9:
                    Destroy(mBuildingObj);
                    mBuildingObj = null;
                    break;
                default:
                    yield break;
            }
        }
        //建設建築物
        //公會建築物，屬於不定時衝量，因此，要用自己的檔名管理
        yield return StartCoroutine(PuzzleConst.LoadRoom(GManData.GetGuildBuildingBundleName(iBuildingKind)));
        mBuildingObj = GBuild.BuildGameObject(PuzzleConst.mBundleRoom);
        PuzzleConst.mBundleRoom = null;
        Resources.UnloadUnusedAssets();

        // Parented to the touch target, so press and drag events on it affect this model.
        mBuildingObj.transform.parent = mBuildingEvent.transform;
        //強制改shader
        MeshRenderer[] aRenders = mBuildingObj.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer aRender in aRenders)
        {
            if (aRender.materials != null && aRender.materials.Length > 0)
            {
                foreach (Material aM in aRender.materials)
                {
                    aM.shader = Shader.Find("Unlit/Texture");
                }
            }
        }
        SkinnedMeshRenderer[] aSkinRenders = mBuildingObj.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer aRender in aSkinRenders)
        {
            if (aRender.materials != null && aRender.materials.Length > 0)
            {
                foreach (Material aM in aRender.materials)
                {
                    aM.shader = Shader.Find("Unlit/Texture");
                }
            }
        }
        // Places the model inside the touch target's collider, whose center is at (420, 100,
        // -200).
        mBuildingObj.LocalPostion(new Vector3(420.1028f, 3.935404f, -200));
        SetBuildingObjSizeAngle();
        // For the Weapon building only, emission is turned off on every child particle system.
        if (iBuildingKind == eBuildingKind.Weapon)
        {
            ParticleSystem[] aParticleSystemAy = mBuildingObj.GetComponentsInChildren<ParticleSystem>();
            if (aParticleSystemAy != null)
            {
                foreach (ParticleSystem aParticleSystem in aParticleSystemAy)
                {
                    if (aParticleSystem != null)
                    {
                        aParticleSystem.enableEmission = false;  
                    }
                }
            }
        }
    }

    //調整建築物大小與角度
    private void SetBuildingObjSizeAngle()
    {
        // Starts from one tenth of the model's scale, multiplies it by a boost chosen by kind and
        // level, and adds a fixed turn around y. Example: Military at level 5 gets scale/10 × 1.8
        // and 140 degrees. Any level outside 1 to 10 keeps a boost of 1.
        Vector3 lScale = new Vector3(mBuildingObj.transform.localScale.x / 10, mBuildingObj.transform.localScale.y / 10, mBuildingObj.transform.localScale.z / 10);
        int lLv = GManData.GetGuildBuildingLv(mBuildingKind);
        float lBoost = 1;
        float lAngle = 0;
        switch (mBuildingKind)
        {
            case eBuildingKind.Weapon:
                lBoost = 1f;
                lAngle = 90;
                break;
            case eBuildingKind.Pharmacy:
                switch (lLv)
                {
                    case 1:
                    case 2:
                        lBoost = 1.7f;
                        break;
                    case 3:
                    case 4:
                        lBoost = 1.5f;
                        break;
                    case 5:
                    case 6:
                        lBoost = 1.4f;
                        break;
                    case 7:
                    case 8:
                        lBoost = 1.25f;
                        break;
                    case 9:
                    case 10:
                        lBoost = 1f;
                        break;
                }
                lAngle = 180;
                break;
            case eBuildingKind.Military:
                switch (lLv)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        lBoost = 1.9f;
                        break;
                    case 5:
                    case 6:
                        lBoost = 1.8f;
                        break;
                    case 7:
                    case 8:
                        lBoost = 1.6f;
                        break;
                    case 9:
                    case 10:
                        lBoost = 1.2f;
                        break;
                }
                lAngle = 140;
                break;
            case eBuildingKind.Wine:
                switch (lLv)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        lBoost = 1.5f;
                        break;
                    case 5:
                    case 6:
                        lBoost = 1.3f;
                        break;
                    case 7:
                    case 8:
                        lBoost = 1f;
                        break;
                    case 9:
                    case 10:
                        lBoost = 0.9f;
                        break;
                }
                lAngle = 180;
                break;
        }
        mBuildingObj.LocalScale(lScale * lBoost);
        // The angle is added to the current y angle rather than replacing it, so calling this
        // again turns the model further.
        mBuildingObj.transform.localEulerAngles = new Vector3(mBuildingObj.transform.localEulerAngles.x, mBuildingObj.transform.localEulerAngles.y + lAngle, mBuildingObj.transform.localEulerAngles.z);
    }

    //按下事件
    private void BuildingOnPress(GameObject go, bool iPress)
    {
        // A press pauses the spin only when a model exists; a release always resumes it.
        if (iPress)
        {
            if (mBuildingObj != null)
            {
                mBuildingCanRotate = false;
            }
        }
        else
        {
            mBuildingCanRotate = true;
        }
    }

    //拖拉事件
    private void BuildingOnDrag(GameObject go, Vector2 delta)
    {
        if (mBuildingObj != null)
        {
            // A horizontal drag turns the model one degree per unit of delta.x, in the negative y
            // direction when dragging right.
            mBuildingObj.transform.localEulerAngles = new Vector3(mBuildingObj.transform.localEulerAngles.x, mBuildingObj.transform.localEulerAngles.y - delta.x * 1.0f, mBuildingObj.transform.localEulerAngles.z);
        }
    }
}

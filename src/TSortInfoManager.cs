/*
 * Holds the role info panel shown during character creation and the static manager that loads it
 * from its bundle. TSortInfoManager follows the same load, hide-until-shown and free pattern as
 * TServerManager. Its callback builds the panel, parks it aside while atlases load, parents it
 * under the 2D anchor and calls Init. SetContent fills the panel for one role. The OK button then
 * builds the creation request, and the cancel button returns to the NPC select panel.
 */
using System.Collections;
using UnityEngine;

public class MSortInfoUI : MBaseUI
{
    private UILabel mHistoryWord;
    private UILabel mRoleName;
    private UILabel mOKBtnName;
    private UIButtonMessage mCancelBtn;
    private UIButtonMessage mOkBtn;

    private UISprite mSortFrame;
    private UISprite mCancelBtnPic;
    private UISprite mOkBtnPic;
    
    private int mRoleID;
    private TCreateRole mNewRole;

    public bool bCreatePlayerSuccess;

    /// <summary>
    /// Both tables are indexed by role ID, so SetContent accepts IDs 0 to 3. ID 0, for example,
    /// shows SortFrame_0002 and GradientBtn_2, and any other ID throws an index error.
    /// </summary>
    private string[] mFrameNameAy = new string[] { "SortFrame_0002", "SortFrame_0001", "SortFrame_0003", "SortFrame_0004" };
    private string[] mBtnNameAy = new string[] { "GradientBtn_2", "GradientBtn_1", "GradientBtn_3", "InfoFrameBtn" };

    public void Init()
    {
        mSortFrame = this.GetComponent<UISprite>("SortFrame");
        mHistoryWord = this.GetComponent<UILabel>("Word");
        mRoleName = this.GetComponent<UILabel>("Word_Name");

        mOKBtnName = this.GetComponent<UILabel>("OkBtn/Word");
        mOKBtnName.text = TUITextManager.Self.GetUIText(21);

        mOkBtn = this.AddComponent<UIButtonMessage>("OkBtn");
        mOkBtnPic = mOkBtn.GetComponent<UISprite>("Background");

        // UIButtonMessage calls the target's method by name on click, so these strings must match
        // the method names OkBtnEvent and SortInfoToSelectBtn exactly.
        mOkBtn.trigger = UIButtonMessage.Trigger.OnClick;
        mOkBtn.target = base.gameObject;
        mOkBtn.functionName = "OkBtnEvent";

        UILabel aCancelBtnName = this.GetComponent<UILabel>("CancelBtn/Word");
        aCancelBtnName.text = TUITextManager.Self.GetUIText(22);

        mCancelBtn = this.AddComponent<UIButtonMessage>("CancelBtn");
        mCancelBtnPic = mCancelBtn.GetComponent<UISprite>("Background");

        mCancelBtn.trigger = UIButtonMessage.Trigger.OnClick;
        mCancelBtn.target = base.gameObject;
        mCancelBtn.functionName = "SortInfoToSelectBtn";
    }

    public void Free()
    {
        GameObject.Destroy(base.gameObject);
    }

    public void SelectBtnToSortInfo()
    {
        Show();
        TLoginManager.Self.mUI.ShowTitle(TUITextManager.Self.GetUIText(9));
        TLoginManager.Self.mUI.SetBackBtn(base.gameObject, "SortInfoToSelectBtn");
    }

    public void SetContent(TSelectRoleData iData)
    {
        mHistoryWord.text = iData.RoleHistory;
        mRoleName.text = iData.RoleName;
        mRoleID = iData.ID;

        // The same button sprite goes on both OK and Cancel, so the two buttons match the role's
        // frame.
        mSortFrame.spriteName = mFrameNameAy[iData.ID];
        mOkBtnPic.spriteName = mBtnNameAy[iData.ID];
        mCancelBtnPic.spriteName = mBtnNameAy[iData.ID];
    }

    void SortInfoToSelectBtn()
    {
        // This does nothing if the select panel is already open or if the cutscene is not in its
        // stopped state.
        if (TCreatPlayerManager.Self.mSelectBtnUI.gameObject.activeSelf)
        {
            return;
        }

        if (!TCutsceneMgr.Self.mCutsceneUI.GetStop())
        {
            return;
        }

        TCreatPlayerManager.Self.mSelectBtnUI.gameObject.SetActive(true);

        // The table board map has four selectable NPCs and the other maps have three. The loop
        // therefore clears bSelect on only that many entries of the login NPC list.
        if (CSystem.cLoginMapType == (int)TLoginMapType.TABLE_BOARD)
        {
            for (int i = 0; i < 4; i++)
            {
                TLoginManager.Self.mUI.mLoginNpcList[i].GetComponent<TNpcTouch>().bSelect = false;
            }
        }
        else
        {
            for (int i = 0; i < 3; ++i)
            {
                TLoginManager.Self.mUI.mLoginNpcList[i].GetComponent<TNpcTouch>().bSelect = false;
            }            
        }

        TCutsceneMgr.Self.mCutsceneUI.RewindPlayCutscene();

        UnShow();

        TLoginManager.Self.mUI.ReturnTitle(TCreatPlayerManager.Self.mSelectBtnUI.gameObject, "PlayerNameToSelectBtn");

        // This puts the new-user guide back to its main soldier selection step, to match the panel
        // now shown.
        MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.SelectMainSoldier;

    }

    void OkBtnEvent()
    {
        // The role takes its name from the name panel's input field and its kind from the role ID
        // set by SetContent. Sex and feature are fixed at 1.
        mNewRole.Name = TCreatPlayerManager.Self.mPlayerNameUI.mInPutName.text;
        mNewRole.Sex = 1;
        mNewRole.Feature = 1;
        mNewRole.PlayerKind = (byte)mRoleID;
        CSystem.sNewPlayerFlag = true;

        TNewUserData aNewUserData = XmlSaveLoad<TNewUserData>.LoadXml("UserData.xml");

        // When the saved user data shows teaching not yet marked, the role is created with the
        // new-player flag on, the mark is saved to UserData.xml and no prompt appears. On later
        // creations the player chooses in a two-button box.
        if (!aNewUserData.mIsUserTeach)
        {
            NoSkipTeaching();
            aNewUserData.mIsUserTeach  = true;
            XmlSaveLoad<TNewUserData>.SaveXML("UserData.xml", aNewUserData);

            return;
        }

        // Both callbacks send the same creation message and differ only in the value they leave in
        // CSystem.sNewPlayerFlag.
        TInfoBoxData aData = new TInfoBoxData(eBoxType.TwoBtn, TUITextManager.Self.GetUIText(34), TUITextManager.Self.GetUIText(35), string.Empty,
       TUITextManager.Self.GetUIText(33), SkipTeaching, NoSkipTeaching, true, true, true, string.Empty, null);

        MInfoBox.Self.ShowBox(aData);
    }

    void SkipTeaching()
    {
        CSystem.sNewPlayerFlag = false;
        GMsgCreatePlayer.Send_CreatePlayer_Msg(mNewRole);        
    }

    void NoSkipTeaching()
    {
        CSystem.sNewPlayerFlag = true;
        GMsgCreatePlayer.Send_CreatePlayer_Msg(mNewRole);
    }

    public void SortInfoToPlayerName()
    {
        // This returns early when the name panel is already open. Otherwise it shows the name
        // panel, hides this panel and sets the title's return target.
        if (TCreatPlayerManager.Self.mPlayerNameUI.gameObject.activeSelf)
        {
            return;
        }

        TCreatPlayerManager.Self.mPlayerNameUI.gameObject.SetActive(true);
        UnShow();
        TLoginManager.Self.mUI.ReturnTitle(TCreatPlayerManager.Self.mPlayerNameUI.gameObject, "SeverSelectToCreatPlayer");
    }

    public void CreatRoleSucess()
    {
        UnShow();
        TLoginManager.Self.mUI.ReturnTitle(null, null);
    }
}

public class TSortInfoManager
{
    public static TSortInfoManager Self;
    public MSortInfoUI mUI;

    public static IEnumerator Init()
    {
        yield return true;

        if (Self != null)
        {
            yield break;
        }

        Self = new TSortInfoManager();

        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SortInfo, Self.FinishData));
    }

    public static IEnumerator Free()
    {
        if (Self == null)
        {
            yield break;
        }

        yield return true;

        Self.mUI.RemoveParent();
        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.SortInfo);
        Self.mUI.Free();
        Self = null;
    }

    IEnumerator FinishData(UnityEngine.Object[] iBundle)
    {
        yield return true;

        GameObject aMainObj = Extension.Build(iBundle, "SortInfo", "SortInfo");

        mUI = aMainObj.AddComponent<MSortInfoUI>();

        mUI.transform.Translate(1000, 0, 0);

        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));

        mUI.transform.Translate(-1000, 0, 0);

        mUI.gameObject.SetActive(false);

        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(UnityEngine.Vector3.one);

        mUI.transform.localScale = Vector3.one;

        mUI.Init();
    }
}

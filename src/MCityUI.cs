/*
 * Shows the details of one selected war and starts the friend-help flow for it. Init caches the
 * title, story and button text meshes and wires the button click to HelpFriendEvent. It also
 * creates two empty drag-limit labels under the scrolling story container. SetContent reads the
 * selection from TLubuWarManager's UI (WarKind, SelectCity, District) and stores the war ID in the
 * static TFileWar.sNowWarID. It then fills the texts and resets the scroll panel. Init must run
 * before SetContent, because SetContent writes through the fields Init assigns.
 */
using UnityEngine;

public class MCityUI : MBaseUI
{
    private TextMesh mTitle = null;
    private TextMesh mStory = null;

    private UILabel mDragDownLimit = null;
    private TextMesh mOkBtn = null;

    private UIPanel mPanel = null;
    private SpringPanel mSpring = null;

    public void Init()
    {
        #region 初始化Title
        mTitle = this.GetComponent<TextMesh>("TitleFrame/Word_Title");
        TDynamicTextManager.Self.AddFont(mTitle);
        // Left empty until SetContent fills it from the selected war.
        mTitle.text = string.Empty;
        #endregion

        #region 初始化Story
        mStory = this.GetComponent<TextMesh>("InfoFrame/Word/Word/Word");
        TDynamicTextManager.Self.AddFont(mStory);
        mStory.text = string.Empty;
        #endregion

        #region 初始化攻打
        mOkBtn = this.GetComponent<TextMesh>("OkBtn/Word");
        TDynamicTextManager.Self.AddFont(mOkBtn);
        mOkBtn.text = TUITextManager.Self.GetUIText(201091);

        // UIButtonMessage calls the target method by its name string, so renaming HelpFriendEvent
        // breaks this click without a compile error.
        UIButtonMessage aBtn = this.AddComponent<UIButtonMessage>("OkBtn");
        aBtn.trigger = UIButtonMessage.Trigger.OnClick;
        aBtn.target = gameObject;
        aBtn.functionName = "HelpFriendEvent";
        #endregion

        #region 初始化滑动限制
        // The upper limit stays fixed at y 190; only the lower limit is kept in a field, because
        // SetContent moves it for each story's length.
        UILabel aDragUpLimit = new GameObject("DragUpLimit").AddComponent<UILabel>();
        aDragUpLimit.transform.parent = this.FindChild("InfoFrame/Word");
        aDragUpLimit.LocalScale(Vector3.one);
        aDragUpLimit.LocalPostion(new Vector3(0f, 190f, 0f));

        mDragDownLimit = new GameObject("DragDownLimit").AddComponent<UILabel>();
        mDragDownLimit.transform.parent = this.FindChild("InfoFrame/Word");
        mDragDownLimit.LocalScale(Vector3.one);
        #endregion

        #region 初始化滑动效果
        mPanel = this.GetComponent<UIPanel>("InfoFrame/Word");

        mSpring = this.GetComponent<SpringPanel>("InfoFrame/Word");
        #endregion

        #region  多国语言,适配字体大小
        // The scaling multiplies the current size, so each Init call shrinks the text again; "TAI"
        // shrinks only the title.
        if (CSystem.cLanguage == "EN" || CSystem.cLanguage == "KR")
        {
            mTitle.characterSize *= 0.75f;
            mStory.characterSize *= 0.75f;
        }
        else if (CSystem.cLanguage == "TAI")
        {
            mTitle.characterSize *= 0.75f; 
        }
        #endregion
    }

    public void Free()
    {
        GameObject.Destroy(gameObject);        
    }

    #region New
    public void SetContent()
    {
        // HelpFriendEvent repeats this lookup, so both methods resolve the same war from the
        // current selection.
        TFileWar.sNowWarID = TFileWar.Self.mWarIDAy[TLubuWarManager.Self.mUI.WarKind].War[TLubuWarManager.Self.mUI.SelectCity].SecondWarAy[TLubuWarManager.Self.mUI.District];
        TFileWarDataC aWarData = TFileWar.Self.FindWar(TFileWar.sNowWarID);

        // Each language branch passes its own value to ToNewline; outside "EN", "KR" and "TAI" the
        // title is not wrapped at all.
        if (CSystem.cLanguage == "EN" || CSystem.cLanguage == "KR")
        {
            mTitle.text = TUITextManager.Self.GetUIText(aWarData.SWNID).ToNewline(24).ToHtmlColor("#000000");
            mStory.text = TUITextManager.Self.GetUIText(aWarData.SWStoryID).ToNewline(30);
        }
        else if (CSystem.cLanguage == "TAI")
        {
	        mTitle.text = TUITextManager.Self.GetUIText(aWarData.SWNID).ToNewline(40).ToHtmlColor("#000000");
	        mStory.text = TUITextManager.Self.GetUIText(aWarData.SWStoryID).ToNewline(40);
        }
        else
        {
            mTitle.text = TUITextManager.Self.GetUIText(aWarData.SWNID).ToHtmlColor("#000000");
            mStory.text = TUITextManager.Self.GetUIText(aWarData.SWStoryID).ToNewline(20);
        }

        // Lines are newlines plus one: a story with two "\n" counts 3 lines, and an empty story
        // still counts 1.
        char[] aChar = mStory.text.ToCharArray();    
        int aLineNum = 1;
        for (int i = 0; i < aChar.Length; i++)
        {
            if (aChar[i].ToString() == "\n")
            {
                aLineNum++;
            }
        }

        // Float division; with characterSize 0.75 and fontSize 224, aScale is 0.75, and 3 lines
        // put the lower limit at 190 - 3*25*0.75 = 133.75.
        float aScale = mStory.characterSize * mStory.fontSize / 224;
        mDragDownLimit.LocalPostion(new Vector3(0f, 190f - aLineNum * 25 * aScale, 0f));

        // WarFightMark is one-based: mark 3 reads index 2, and a mark of 0 or below falls back to
        // index 0.
        int aIndex = 0;
        if (aWarData.WarFightMark>0)
        {
            aIndex= aWarData.WarFightMark - 1;
        }

        if (GManData.mLubuFightNumber != null)        
        {
            // Shows the used attempts over the war's limit, for example the button text followed
            // by "  2/5".
            mOkBtn.text = TUITextManager.Self.GetUIText(201091) + "  " + GManData.mLubuFightNumber[aIndex] + "/" + aWarData.WarFightNumber;
        }
        else
        {
            mOkBtn.text = TUITextManager.Self.GetUIText(201091);
        }

        // Fixed position and clip range undo any scroll offset left from a previously shown war.
        mPanel.transform.localPosition = new Vector3(-2.38f, -229.3f, -90.84f);
        mPanel.clipRange = new Vector4(0, -27.8f, 238.4f, 461.74f);

        if (mSpring != null)
        {
            // Disabling the spring stops a running spring from pulling the panel away from the
            // reset position; a spring found by the lookup below is left enabled in this call.
            mSpring.enabled = false;
        }
        else
        {
            mSpring = this.GetComponent<SpringPanel>("InfoFrame/Word");
        }
    }

    void HelpFriendEvent()
    {    
        TFileWar.sNowWarID = TFileWar.Self.mWarIDAy[TLubuWarManager.Self.mUI.WarKind].War[TLubuWarManager.Self.mUI.SelectCity].SecondWarAy[TLubuWarManager.Self.mUI.District];
        TFileWarDataC aWarData = TFileWar.Self.FindWar(TFileWar.sNowWarID);
        int aIndex = 0;

        if (aWarData.WarFightMark>0)
        {
            aIndex= aWarData.WarFightMark - 1;
        }

        // As in SetContent, attempts not yet loaded count as none used.
        if (GManData.mLubuFightNumber != null && GManData.mLubuFightNumber[aIndex] >= aWarData.WarFightNumber)
        {
	        // The attempt limit is reached: the message box is shown and nothing else changes.
	        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200130), string.Empty, null);
	        return;
        }

        // Without a friend-help manager the click does nothing, apart from having set sNowWarID.
        if (TFriendHelpManager.Self != null)
        {
            MMapChanSys.Self.mMode = ePuzzleMode.PvE;
            TFriendHelpManager.Self.mUI.gameObject.SetActive(true);
            TFriendHelpManager.Self.mUI.SetLubuHelp();

            if (TLubuWarManager.Self != null)
            {
                TLubuWarManager.Self.mUI.gameObject.SetActive(false);
            }

            this.gameObject.SetActive(false);
            // Registers the way back from the friend-help UI once this panel and the war UI are
            // hidden.
            TMainUIManger.Self.mUI.RetrunBack(TFriendHelpManager.Self.mUI.gameObject, "SecondWarToFriendHelp");            
        }
    }
    #endregion
}

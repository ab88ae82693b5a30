/*
 * Drives a slide-in reward page with an animated teacher model and a text panel, whose content
 * depends on the award mode: PVP award, online login gift, review request or limited activity.
 * Init builds the page once. ShowNoviceTeach picks the teacher model and slides the page down, and
 * when that tween ends SetAnimationEvent enables touch and plays an animation. SetAwardText fills
 * the text and sets TActivityGiftTime.bSetContentFinish once a final message is shown. A tap runs
 * TouchNPCEvent, which sends the matching reward message and calls UnShowNoviceTeach; when that
 * slide ends, CloseTeachPageEvent hides the page and clears the flag.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// A reward set for one login gift step; SetAwardText and TouchNPCEvent print its Money, Diamond
/// and SMoney.
/// </summary>
public struct TLoginGift
{
    public byte LoginMin;
    public int  Money;
    public int  Diamond;
    public int  SMoney;

    public TLoginGift(byte iLoginMin, int iMoney, int iDiamond, int iSMoney)
    {
        LoginMin = iLoginMin;
        Money    = iMoney;
        Diamond  = iDiamond;
        SMoney   = iSMoney;
    }
}

public class MNoviceTeachUI : MBaseUI
{
    /// <summary>
    /// One TweenPosition drives both the show and hide slides, and its finish callback is switched
    /// between SetAnimationEvent and CloseTeachPageEvent.
    /// </summary>
    private TweenPosition mPageTweenPos;

    /// <summary>
    /// The hidden resting position set in Init, which UnShowNoviceTeach tweens back to.
    /// </summary>
    private Vector3   mOriPagePos;

    private Avatar    mModel;
    private SangoAvatar mTeacher;

    private UISprite mFinger;
    public  TextMesh mTeachText;
    /// <summary>
    /// Catches taps on the page. It stays disabled until the show slide ends and is disabled again
    /// when hiding starts, so taps during a tween are ignored.
    /// </summary>
    private BoxCollider mTouchBox;

    /// <summary>
    /// True while the first online-gift tap is pending; that tap then shows the step-0 reward
    /// instead of closing the page.
    /// </summary>
    private bool bFirstAward = false;

    /// <summary>
    /// Eight entries, indexed by the first i from 0 to 7 for which GMark.Is reports LoginGiftMark
    /// set in SetAwardText. Entry 0 also feeds the first-award text in TouchNPCEvent.
    /// </summary>
    public static TLoginGift[] mLoginGift = new TLoginGift[]
    {
         new TLoginGift(0, 10000, 30, 0),
         new TLoginGift(2, 10000, 30, 1000),
        new TLoginGift(5, 10000, 60, 1000),
        new TLoginGift(8, 10000, 60, 1000),
        new TLoginGift(15, 10000, 90, 1000),
        new TLoginGift(20, 10000, 90, 2000),
        new TLoginGift(30, 10000, 120, 2000),
        new TLoginGift(40, 30000, 120, 2000)
    };

    private int mAnimKind;

    eSangoAnim[] mWeiAnimAy = 
    {
        eSangoAnim.Wave,
        eSangoAnim.Pride,
        eSangoAnim.Surprise,
        eSangoAnim.SitDown,
        eSangoAnim.Smile,
        eSangoAnim.Cheer,
        eSangoAnim.Def,
        eSangoAnim.Angry,
        eSangoAnim.SpAtk1,
        eSangoAnim.Talk1,
        eSangoAnim.Talk2,
        eSangoAnim.Talk3,
        eSangoAnim.Talk4,
        eSangoAnim.Kiss,
    };

    private int[] mWeiTeachText = new int[]
    {
        235037,
        235038,
        235039,
        235040,
        235041,
        235042,
        235043,
        235044,
        235045
    };


    eSangoAnim[] mShuAnimAy = 
    {
        eSangoAnim.Wave,
        eSangoAnim.Pride,
        eSangoAnim.Surprise,
        eSangoAnim.SitDown,
        eSangoAnim.Smile,
        eSangoAnim.Cheer,
        eSangoAnim.Def,
        eSangoAnim.Angry,
        eSangoAnim.SpAtk2,
        eSangoAnim.Talk1,
        eSangoAnim.Talk2,
        eSangoAnim.Talk3,
        eSangoAnim.Talk4,
        eSangoAnim.Kiss,
    };

    private int[] mShuTeachText = new int[]
    {
        235019,
        235020,
        235021,
        235022,
        235023,
        235024,
        235025,
        235026,
        235027
    };


    /// <summary>
    /// The animation table indexed by SetAnimationEvent, TouchNPCEvent and SetAwardText: indexes 9
    /// to 12 are Talk1 to Talk4, and 13 is Kiss.
    /// </summary>
    eSangoAnim[] mWuAnimAy = 
    {
        eSangoAnim.Wave,
        eSangoAnim.Pride,
        eSangoAnim.Surprise,
        eSangoAnim.SitDown,
        eSangoAnim.Smile,
        eSangoAnim.Cheer,
        eSangoAnim.Def,
        eSangoAnim.Angry,
        eSangoAnim.SpAtk3,
        eSangoAnim.Talk1,
        eSangoAnim.Talk2,
        eSangoAnim.Talk3,
        eSangoAnim.Talk4,
        eSangoAnim.Kiss,
        eSangoAnim.Cry,
        eSangoAnim.Lol,
        eSangoAnim.StandUp
    };

    private int[] mWuTeachText = new int[]
    {
        235028,
        235029,
        235030,
        235031,
        235032,
        235033,
        235034,
        235035,
        235036
    };


    public void Init() 
    {
        gameObject.SetActive(true);

        // The page starts above the view at y 900. ShowNoviceTeach slides it to y -280 and
        // UnShowNoviceTeach brings it back here, with x and z unchanged.
        Vector3 aPos = new Vector3(-15, 900, -700);
        this.transform.localPosition = aPos;
        mOriPagePos = aPos;

        mPageTweenPos        = this.AddComponent<TweenPosition>();
        // Disabled so the tweener does nothing until TweenPosition.Begin starts it.
        mPageTweenPos.enabled = false;
        mPageTweenPos.method  = UITweener.Method.Linear;

        mTouchBox = this.AddComponent<BoxCollider>();
        mTouchBox.center = new Vector3(0, 300, -160);
        mTouchBox.size   = new Vector3(700, 1100, 1);
        // Taps are ignored until SetAnimationEvent enables the box after the show slide.
        mTouchBox.enabled = false;

        UIEventListener aUIEventListener = this.AddComponent<UIEventListener>();
        // Every tap on the box goes to TouchNPCEvent.
        aUIEventListener.onClick = TouchNPCEvent;


        this.FindChild("TeachBg_1").localPosition = new Vector3(-149.0501f, 0,  230);
        this.FindChild("TeachBg_2").localPosition = new Vector3(179.1467f, 0,  230);


        mFinger              = this.GetComponent <UISprite>("Finger");
        mFinger.spriteName   = "TeachFinger";
        mFinger.LocalPostion(new Vector3(-250.4943f, 50.47525f, 0f));
        mFinger.transform.rotation = new Quaternion(0, 180, 0, 1);
        mFinger.gameObject.SetActive(false);

        this.GetComponent<UISlicedSprite>("TeachFrame").LocalScale(new Vector3(430, 400, 1));

        // The text mesh comes from the TextMesh/Text resource and is parented to the page, so it
        // moves with the slides. It is registered with TDynamicTextManager before its size and
        // anchor are set.
        UnityEngine.Object aPrefab = (UnityEngine.Resources.Load("TextMesh/Text")) as GameObject;

        GameObject aFont = ((UnityEngine.Object.Instantiate(aPrefab)) as GameObject);
        aFont.transform.parent = this.transform;
        aFont.LocalPostion( new Vector3 (73.29856f, 15.04153f, -140));
        aFont.LocalScale( new Vector3 (1, 1, 1));
        mTeachText    = aFont.GetComponent<TextMesh>();
        mTeachText.text = string.Empty;
        TDynamicTextManager.Self.AddFont(mTeachText);
        mTeachText.characterSize = 10;
        mTeachText.fontSize = 24;
        mTeachText.anchor =  TextAnchor.MiddleLeft;       

        // The teacher is a new Teacher object carrying an Avatar and a SangoAvatar, parented under
        // the page. SetTeacher chooses its model later through SetNPCID.
        mModel   = new GameObject("Teacher").AddComponent<Avatar>();

        mTeacher  = mModel.AddComponent<SangoAvatar>();
        mTeacher.transform.parent = this.transform;
        mTeacher.gameObject.SetActive (true);

        mTeacher.LocalPostion(new Vector3(-113.835f, -140.3599f, 15.7066f));
        mTeacher.transform.rotation = new Quaternion(0, 180, 0, 1);
        mTeacher.LocalScale(new Vector3(3f, 3f, 3));

        // A LoginGiftMark of exactly 255 sets up the first-award tap; any other value clears it.
        if (GManData.mPlayer.KeepData.LoginGiftMark == 255 )
        {
            bFirstAward = true;
        }
        else
        {
            bFirstAward = false;
        }
    }

    public void Free()
    {
        // Destroys the teacher object and then the page, and nulls both references, so this UI
        // must not be used after Free.
        Destroy(mTeacher.gameObject);
        Destroy(this.gameObject);
        mTeacher = null;
        mModel   = null;
    }

    /// <summary>
    /// Chooses the teacher model for the current mode and waits on SetNPCID only when the ID
    /// differs from mNPCID, so showing again with the same model skips the load. The PVP award flag
    /// takes precedence over the award mode.
    /// </summary>
    private IEnumerator SetTeacher()
    {
        if (TMainUIManger.Self.mUI.bPVPAward)
        {
            if (mTeacher.mNPCID != 282)
            {
                yield return MGameSys.DoStartCoroutine(mTeacher.SetNPCID(282));
            }
        }
        else if(TActivityGiftTime.GetAwardMode() == eAwardMode.OnLine)
        {
            // In online mode, GameMark flags 3, 2, 4 and 12 are tested in that order. The first
            // one set picks the model, and if none is set the model falls back to 282.
            if (GMark.Is(GManData.mPlayer.GameMark, 3))
            {
                if (mTeacher.mNPCID != 308)
                {
                    yield return MGameSys.DoStartCoroutine(mTeacher.SetNPCID(308));
                }
            }
                else if (GMark.Is(GManData.mPlayer.GameMark, 2)) 
                {
                    if (mTeacher.mNPCID != 109)
                    {
                        yield return MGameSys.DoStartCoroutine(mTeacher.SetNPCID(109));
                    }
                }
                    else if (GMark.Is(GManData.mPlayer.GameMark, 4)) 
                    {
                        if (mTeacher.mNPCID != 312)
                        {
                            yield return MGameSys.DoStartCoroutine(mTeacher.SetNPCID(312));
                        }
                    }
                        else if (GMark.Is(GManData.mPlayer.GameMark, 12)) 
                        {
                            if (mTeacher.mNPCID != 10037)
                            {
                                yield return MGameSys.DoStartCoroutine(mTeacher.SetNPCID(10037));
                            }
                        }
                        else
                        {
                            if (mTeacher.mNPCID != 282)
                            {
                                yield return MGameSys.DoStartCoroutine(mTeacher.SetNPCID(282));
                            }
                        }
        }
        else if (TActivityGiftTime.GetAwardMode() == eAwardMode.Evaluate)
        {
            if (mTeacher.mNPCID != 282)
            {
                yield return MGameSys.DoStartCoroutine(mTeacher.SetNPCID(282));
            }
            // Evaluate mode fills the text right after the model is set; that branch of
            // SetAwardText ignores the minute and second.
            SetAwardText(0, 0);
        }
        else if (TActivityGiftTime.GetAwardMode() == eAwardMode.LimitActivity)
        {
            if (mTeacher.mNPCID != 158)
            {
                yield return MGameSys.DoStartCoroutine(mTeacher.SetNPCID(158));
            }
        }
    }

    public IEnumerator ShowNoviceTeach()
    {
        this.gameObject.SetActive(true);

        // The teacher model is ready before the 0.7 s slide to y -280 begins.
        yield return MGameSys.DoStartCoroutine(SetTeacher());

        TweenPosition.Begin(gameObject, 0.7f, new Vector3(-15, -280, -700));
        // The callback is set on mPageTweenPos, the TweenPosition on this object that Begin
        // drives. NGUI sends the named message to eventReceiver when the slide ends.
        mPageTweenPos.callWhenFinished = "SetAnimationEvent";
        mPageTweenPos.eventReceiver    = this.gameObject;
    }

    /// <summary>
    /// Uns the show novice teach.
    /// </summary>
    public void UnShowNoviceTeach()
    {
        // Touch is cut off first, so a second tap during the 0.7 s slide back cannot run
        // TouchNPCEvent again.
        mTouchBox.enabled = false;
        TweenPosition.Begin(gameObject, 0.7f, mOriPagePos);
        mPageTweenPos.callWhenFinished = "CloseTeachPageEvent";
        mPageTweenPos.eventReceiver    = this.gameObject;
    }

    /// <summary>
    /// Closes the teach page event.
    /// </summary>
    private void CloseTeachPageEvent()
    {
        // Clearing bSetContentFinish lets SetAwardText write the text again the next time the page
        // is shown. The main UI's mask box is disabled here as well.
        this.gameObject.SetActive(false);
        TMainUIManger.Self.mUI.mActMaskBox.enabled = false;
        TActivityGiftTime.bSetContentFinish = false;
    }

    /// <summary>
    /// Sets the animation event.
    /// </summary>
    private void SetAnimationEvent()
    {
        // Tapping becomes possible only once the page has finished sliding in.
        mTouchBox.enabled = true;
        int aAnimStep = 0;
        // Index 13 (Kiss) is used for the PVP award, for Evaluate, and when bTimeZero is set in
        // online or limited mode. Otherwise Random.Range(9, 13) yields 9 to 12 (Talk1 to Talk4),
        // because the int overload excludes its upper bound. Online mode with bFirstAward always
        // picks a talk animation. If no branch matches, index 0 (Wave) plays.
        if (TMainUIManger.Self.mUI.bPVPAward)
        {
            aAnimStep = 13;
        }
        else if (TActivityGiftTime.GetAwardMode() == eAwardMode.OnLine)
        {
            if (bFirstAward)
            {
                aAnimStep = UnityEngine.Random.Range(9, 13);
            }
            else if (TActivityGiftTime.bTimeZero)
            {
                aAnimStep = 13;
            }
            else
            {
                aAnimStep = UnityEngine.Random.Range(9, 13);
            }
        }
        else if(TActivityGiftTime.GetAwardMode() == eAwardMode.Evaluate)
        {
            aAnimStep = 13;
        }
        else if (TActivityGiftTime.GetAwardMode() == eAwardMode.LimitActivity)
        {
            if (TActivityGiftTime.bTimeZero)
            {
                aAnimStep = 13;
            }
            else
            {
                aAnimStep = UnityEngine.Random.Range(9, 13);
            }
        }
        MGameSys.DoStartCoroutine(mTeacher.PlayAnim(mWuAnimAy[aAnimStep])); 
    }

    /// <summary>
    /// Touchs the NPC event.
    /// </summary>
    /// <param name="iObj">I object.</param>
    private void TouchNPCEvent(GameObject iObj)
    {
        // While bFirstAward is set, the first tap in online mode only swaps the text to the step-0
        // gift and plays Kiss, leaving the page open. The flag is cleared, so the next tap closes
        // the page.
        if (TActivityGiftTime.GetAwardMode() == eAwardMode.OnLine && bFirstAward)
        {
            bFirstAward = false;
            mTeachText.text = (TUITextManager.Self.GetUIText(200273) +
                               "\n" + TUITextManager.Self.GetUIText(200274) +
                               "\n" + mLoginGift[0].Money + TUITextManager.Self.GetUIText(200201) +
                               "、\n" + mLoginGift[0].Diamond + TUITextManager.Self.GetUIText(200208) +
                               "、\n" + mLoginGift[0].SMoney  + TUITextManager.Self.GetUIText(200202)).
                               ToHtmlColor("#000000");
            MGameSys.DoStartCoroutine(mTeacher.PlayAnim(mWuAnimAy[13]));
            return;
        }
        // Any other tap starts the slide out and reactivates every object in MMainUI.mWordAy
        // before the mode-specific action below.
        UnShowNoviceTeach();
        for (int i = 0; i < MMainUI.mWordAy.Length; i++) 
        {
            MMainUI.mWordAy[i].gameObject.SetActive(true);
        }

        // The PVP flag is consumed here and the PVP button sprite is reset; this branch sends no
        // message.
        if (TMainUIManger.Self.mUI.bPVPAward)
        {
            TMainUIManger.Self.mUI.bPVPAward = false;
            TMainUIManger.Self.mUI.mPVPBtnPic.spriteName = "BtnIconPic_0005";
        }
        else if (TActivityGiftTime.GetAwardMode() == eAwardMode.OnLine)
        {
            // The login gift message is sent only when bTimeZero is set; otherwise the tap just
            // closes the page.
            if (TActivityGiftTime.bTimeZero)
            {
                GMsgStore.Send_LoginGift_Msg();
            }
        }
        else if (TActivityGiftTime.GetAwardMode() == eAwardMode.Evaluate)
        {
            // The review prompt state is reset each time so it can be asked again; the handler is
            // taken off before it is added, so it is on once however often the page is tapped.
            EtceteraAndroid.resetAskForReview();
            EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= GetEvaluateDiamond;
            EtceteraAndroidManager.askForReviewWillOpenMarketEvent += GetEvaluateDiamond;
            EtceteraAndroid.askForReviewNow(TUITextManager.Self.GetUIText(200494), TUITextManager.Self.GetUIText(200495), false);

            // Stores the server time as fractional hours; for example, 14:30:36 gives 14 + 0.5 +
            // 0.01 = 14.51.
            TActivityGiftTime.mActTime = GManData.mSeverTime.DotNETDateTime.Hour   + GManData.mSeverTime.DotNETDateTime.Minute/60f + GManData.mSeverTime.DotNETDateTime.Second/3600f;
        }
        else if (TActivityGiftTime.GetAwardMode() == eAwardMode.LimitActivity)
        {
            if (TActivityGiftTime.bTimeZero)
            {
                // Only when bTimeZero is set: eActivityEvent.First sends 1, and any other event
                // sends 2.
                if (TActivityGiftTime.mActivityEvent == eActivityEvent.First) 
                {
                    GMsgGiftBouns.Send_ActivityGift_Msg(1);
                }
                else
                {
                    GMsgGiftBouns.Send_ActivityGift_Msg(2);
                }
            }
        }
    }

    /// <summary>
    /// Sets the award text.
    /// </summary>
    /// <param name="iMinute">I minute.</param>
    /// <param name="iSecond">I second.</param>
    public void SetAwardText(byte iMinute, byte iSecond)
    {
        // Nothing is written while the page is hidden or after a final message has set
        // bSetContentFinish. Countdown texts leave the flag clear, so later calls keep refreshing
        // them.
        if (!this.gameObject.activeSelf) 
        {
            return;
        }

        if (TActivityGiftTime.bSetContentFinish) 
        {
            return;
        }

        // The text is cleared first, so in online mode it stays empty when none of the eight
        // LoginGiftMark flags is set.
        mTeachText.text = string.Empty;

        // Each line appears only when its value is nonzero, and the rank lines need a nonzero
        // rank. Reward amounts come from TPVPRankAwardManager for the award rank or the active
        // rank.
        if (TMainUIManger.Self.mUI.bPVPAward)
        {
            string aText = TUITextManager.Self.GetUIText(200559) + "\n";
            if (GManData.mPVPAwardRank != 0)
            {
                aText += string.Format(TUITextManager.Self.GetUIText(200560), GManData.mPVPAwardRank) + "\n";
            }
            if (TPVPRankAwardManager.Self.GetGBrand(GManData.mPVPAwardRank) != 0)
            {
                aText += TUITextManager.Self.GetUIText(200558) + TPVPRankAwardManager.Self.GetGBrand(GManData.mPVPAwardRank).ToString() + TUITextManager.Self.GetUIText(200203) + "\n";
            }
            if (TPVPRankAwardManager.Self.GetMoney(GManData.mPVPAwardRank) != 0)
            {
                aText += TPVPRankAwardManager.Self.GetMoney(GManData.mPVPAwardRank).ToString() + TUITextManager.Self.GetUIText(200201) + "\n";
            }
            if (TPVPRankAwardManager.Self.GetSMoney(GManData.mPVPAwardRank) != 0)
            {
                aText += TPVPRankAwardManager.Self.GetSMoney(GManData.mPVPAwardRank).ToString() + TUITextManager.Self.GetUIText(200202) + "\n";
            }
            if (TPVPRankAwardManager.Self.GetReputation(GManData.mPVPAwardRank) != 0)
            {
                aText += TPVPRankAwardManager.Self.GetReputation(GManData.mPVPAwardRank).ToString() + TUITextManager.Self.GetUIText(200157) + "\n";
            }
            if (GManData.mPVPActiveRank != 0)
            {
                aText += string.Format(TUITextManager.Self.GetUIText(200557), GManData.mPVPActiveRank) + "\n";
            }
            if (TPVPRankAwardManager.Self.GetActiveGBrand(GManData.mPVPActiveRank) != 0) 
            {
                aText += TUITextManager.Self.GetUIText(200558) + TPVPRankAwardManager.Self.GetActiveGBrand(GManData.mPVPActiveRank).ToString() + TUITextManager.Self.GetUIText(200203) + "\n";
            }
            if (TPVPRankAwardManager.Self.GetActiveReputation(GManData.mPVPActiveRank) != 0) 
            {
                aText += TPVPRankAwardManager.Self.GetActiveReputation(GManData.mPVPActiveRank).ToString() + TUITextManager.Self.GetUIText(200157);
            }
            mTeachText.text = aText.ToHtmlColor("#000000");
            TActivityGiftTime.bSetContentFinish = true;     
        }
        else if (TActivityGiftTime.GetAwardMode() == eAwardMode.OnLine)
        {
            // The loop stops at the first index whose LoginGiftMark flag is set. Index 0 shows a
            // fixed message and sets the flag. Other indexes show that step's claimable gift when
            // bTimeZero is set; otherwise they show a GetTime countdown with the step's amounts,
            // which does not set the flag.
            for (int i = 0; i < 8; i++)
            {
                if (GMark.Is(GManData.mPlayer.KeepData.LoginGiftMark, i))
                {
                    if (i == 0)
                    {
                        mTeachText.text = (TUITextManager.Self.GetUIText(200312)).ToHtmlColor("#000000");
                        TActivityGiftTime.bSetContentFinish = true;
                        break;
                    }
                    if (TActivityGiftTime.bTimeZero)
                    {
                        mTeachText.text = (TUITextManager.Self.GetUIText(200273) +
                                           "\n" + TUITextManager.Self.GetUIText(200274) +
                                           "\n" + mLoginGift[i].Money + TUITextManager.Self.GetUIText(200201) +
                                           "、\n" + mLoginGift[i].Diamond + TUITextManager.Self.GetUIText(200208) +
                                           "、\n" + mLoginGift[i].SMoney  + TUITextManager.Self.GetUIText(200202)).
                                           ToHtmlColor("#000000");
                        // Kiss starts only if it is not already the idle animation, so repeated
                        // calls do not restart it.
                        if (mTeacher.mIdleAnim != eSangoAnim.Kiss)
                        {
                            MGameSys.DoStartCoroutine(mTeacher.PlayAnim(mWuAnimAy[13]));
                        }
                        TActivityGiftTime.bSetContentFinish = true;
                        break;
                    }
                    else
                    {
                        mTeachText.text = (GetTime(iMinute, iSecond) + TUITextManager.Self.GetUIText(200275) +
                                           "\n" + TUITextManager.Self.GetUIText(200276) +
                                           "\n" + mLoginGift[i].Money + TUITextManager.Self.GetUIText(200201) +
                                           "、\n" + mLoginGift[i].Diamond + TUITextManager.Self.GetUIText(200208) +
                                           "、\n" + mLoginGift[i].SMoney  + TUITextManager.Self.GetUIText(200202)).
                                            ToHtmlColor("#000000");
                        break;
                    }                  
                }
            }
        }
        else if (TActivityGiftTime.GetAwardMode() == eAwardMode.Evaluate)
        {
            // Shows text 200587 followed by the code derived from the player's ManID, passed
            // through ToNewline(16) before colouring.
            mTeachText.text = (TUITextManager.Self.GetUIText(200587) + GManData.IDtoEntertainCode(GManData.mPlayer.ManID)).ToNewline(16).
                                ToHtmlColor("#000000");
            TActivityGiftTime.bSetContentFinish = true;
        }
        else if (TActivityGiftTime.GetAwardMode() == eAwardMode.LimitActivity)
        {
            // As in online mode, bTimeZero gives a final message that sets the flag and plays
            // Kiss; otherwise a countdown is shown, which later calls replace.
            if (TActivityGiftTime.bTimeZero)
            {
                mTeachText.text = (TUITextManager.Self.GetUIText(200299)).ToHtmlColor("#000000");
                if (mTeacher.mIdleAnim != eSangoAnim.Kiss)
                {
                    MGameSys.DoStartCoroutine(mTeacher.PlayAnim(mWuAnimAy[13]));
                }
                TActivityGiftTime.bSetContentFinish = true;
            }
            else
            {
                mTeachText.text = (GetTime(iMinute, iSecond) + TUITextManager.Self.GetUIText(200300)).ToHtmlColor("#000000");
            }
        }
    }

    /// <summary>
    /// Gets the time.
    /// </summary>
    /// <returns>The time.</returns>
    /// <param name="iMinute">I minute.</param>
    /// <param name="iSecond">I second.</param>
    private string GetTime(byte iMinute, byte iSecond)
    {
        // Builds a zero-padded string with the hour fixed at 00; for example, (5, 7) gives
        // 00:05:07 and (12, 30) gives 00:12:30.
        string aStrTime = "00:";
        if (iMinute > 9)
        {
            aStrTime += iMinute;
        }
        else
        {
            aStrTime += "0" + iMinute;
        }

        aStrTime += ":";

        if (iSecond > 9)
        {
            aStrTime += iSecond;
        }
        else
        {
            aStrTime += "0" + iSecond;
        }
        return aStrTime;
    }

    /// <summary>
    /// Gets the evaluate diamond.
    /// </summary>
    private void GetEvaluateDiamond()
    {
        // TouchNPCEvent subscribes this to askForReviewWillOpenMarketEvent, so the evaluate reward
        // message is sent when that event is raised.
        GMsgGiftBouns.Send_Evaluate_Msg();
    }

    /// <summary>
    /// Gets the evaluate diamond for IO.
    /// </summary>
    /// <param name="iAlert">I alert.</param>
    private void GetEvaluateDiamondForIOS(string iAlert)
    {
        // Sends the evaluate message only when the alert text contains "ok", in any letter case.
        if (iAlert.ToLower().Contains("ok"))
        {
            GMsgGiftBouns.Send_Evaluate_Msg();
        }
    }
}

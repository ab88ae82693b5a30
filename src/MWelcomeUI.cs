/*
 * Post-login welcome panel. Init positions and wires the panel, hides its own frames and text, and
 * loads a bulletin page into the shared web view. The OK button calls OkBtnEvent_2, which closes
 * the web view, hides the panel and goes through the login-award step. That step ends in
 * FBPostEvent. The static mSystemBulletinAy holds the bulletin strings and is grown by ReSize. The
 * static mIsWelcomeFinish stays false from Init until FBPostEvent or FinishBtn.
 * SetBulletinBoardWidth resizes the frames to the line count of a bulletin.
 */
using UnityEngine;
using System.Collections;

public class MWelcomeUI : MonoBehaviour
{
    private UIButtonMessage mOkBtn;
    private TweenScale mScale;
    private Vector3 mOriScale;
    private TweenPosition mTweenPos;

    /// <summary>
    /// Starts true. Init clears it, and FBPostEvent or FinishBtn set it again.
    /// </summary>
    public static bool mIsWelcomeFinish = true;
    public static string[] mSystemBulletinAy;
    TextMesh mText;
    /// <summary>
    /// Index of the bulletin shown by the paging path in OkBtnEvent.
    /// </summary>
    int mNowBulletinNum = 0;
    UISlicedSprite mInnerFrame;
    UISlicedSprite mOuterFrame;
    public void Init()
    {
        mIsWelcomeFinish = false;
        this.GetComponent<UISprite>( "Welcome" ).LocalPostion( new Vector3( -27.98508f, 341.6788f, -9.442383f ) );

        this.transform.localPosition = new Vector3( 44.67773f, 600, -442.9243f );

        mInnerFrame = this.GetComponent<UISlicedSprite>( "InfoFrame" );
        mInnerFrame.LocalPostion( new Vector3( -261.4145f, 243.1313f, -8.736603f ) );
        mOuterFrame = this.GetComponent<UISlicedSprite>( "WoodFrame" );

        // Kept disabled so it does not run until ShowBulletin starts a tween.
        mTweenPos = this.AddComponent<TweenPosition>();
        mTweenPos.enabled = false;
        mTweenPos.method = UITweener.Method.BounceIn;

        mOriScale = this.transform.localScale;
        mOkBtn = this.AddComponent<UIButtonMessage>( "OkBtn" );
        mOkBtn.trigger = UIButtonMessage.Trigger.OnClick;
        mOkBtn.target = this.gameObject;
        mOkBtn.functionName = "OkBtnEvent_2";
        BoxCollider aBox = mOkBtn.GetComponent<BoxCollider>();
        aBox.size = new Vector3( 200, 80, 1 );
        aBox.center = new Vector3( 0, 0, 0 );
        TextMesh aText = mOkBtn.GetComponent<TextMesh>( "Word" );
        aText.text = TUITextManager.Self.GetUIText( 200014 );
        TDynamicTextManager.Self.AddFont( aText );
        // Remains eLobby.Welcome until FBPostEvent or FinishBtn resets it to None.
        TMainUIManger.sLobbyState = eLobby.Welcome;
        this.gameObject.SetActive( true );


        mScale = this.AddComponent<TweenScale>();
        mText = this.GetComponent<TextMesh>( "Word" );
        TDynamicTextManager.Self.AddFont( mText );
        mText.anchor = TextAnchor.MiddleLeft;
        // Needs mSystemBulletinAy to be non-null with at least one entry, otherwise this line and
        // SetBulletinBoardWidth(0) throw.
        mText.text = mSystemBulletinAy[0];
        SetBulletinBoardWidth( 0 );

        aBox = this.AddComponent<BoxCollider>();
        aBox.size = new Vector3( 1000, 1600, 1 );
        aBox.center = new Vector3( 0, 250, 0 );
        // Frames, text and the Welcome sprite are hidden, leaving the bulletin content to the web
        // view loaded by ShowBulletin_2.
        mInnerFrame.gameObject.SetActive( false );
        mOuterFrame.gameObject.SetActive( false );
        mText.gameObject.SetActive( false );
        this.FindChild( "Welcome" ).gameObject.SetActive( false );
        mOkBtn.LocalPostion( new Vector3( -46, -245, -20 ) );
        this.transform.localPosition = new Vector3( 44.67773f, -142.5607f, -442.9243f );
        ShowBulletin_2();
    }
    public void Free()
    {
        Object.Destroy( this.gameObject );
    }

    void OkBtnEvent()
    {

        // Pages forward through the bulletins. With a length of 3 and index 2, 3 < 3 fails, so the
        // panel scales to zero over 0.2 s and FinishBtn runs when the tween ends.
        if( mNowBulletinNum + 1 < mSystemBulletinAy.Length )
        {
            mNowBulletinNum++;
            SetBulletinBoardWidth( mNowBulletinNum );
            mText.text = mSystemBulletinAy[mNowBulletinNum];
        }
        else
        {
            TweenScale.Begin( this.gameObject, 0.2f, new Vector3( 0, 0, 1 ) );
            mScale.callWhenFinished = "FinishBtn";
            mScale.eventReceiver = this.gameObject;
            mScale.enabled = true;

        }
    }

    void OkBtnEvent_2()
    {
        MWebViewConsole.Self.OpenWebView( false );
        this.gameObject.SetActive( false );
        // The login flow ends in FBPostEvent, at once when there is no reward, else once the reward
        // screen is freed.
        LoginAwardEvent();
    }
    void LoginAwardEvent()
    {
        // A nonzero award value shows the award screen, building its manager first if it is
        // absent. Zero goes straight to FBPostEvent.
        if( GManData.mLogitAward != 0 )
        {        
            if( TLoginAwardManager.Self == null )
            {
                // MGameSys.DoStartCoroutine is used because this object was just deactivated, and
                // Unity will not start a coroutine on an inactive GameObject.
                MGameSys.DoStartCoroutine( BuildLoginAwardUI() );
            }
            else
            {            
                OpenLoginAwardUI();
            }
        }
        else
        {
            FBPostEvent();
        }
    }

    public IEnumerator FreeLoginAwardUI()
    {
        // Routed through MGameSys for the same reason: this panel is already inactive when this
        // runs.
        yield return MGameSys.DoStartCoroutine( TLoginAwardManager.Free() );

        FBPostEvent();
    }

    /// <summary>
    /// Does not deactivate the panel, because OkBtnEvent_2 already did. It performs the same final
    /// steps as FinishBtn.
    /// </summary>
    public void FBPostEvent()
    {
        MNpcManager.Self.Visible( true );
        TMainUIManger.sLobbyState = eLobby.None;
        mIsWelcomeFinish = true;
        MMapChanSys.Self.LoginToLobbyFinish();
    }

    public void DownloadSettingEvent()
    {
    }

    IEnumerator BuildLoginAwardUI()
    {
        // The award manager load is bracketed by TConnectManager Open(true, 1) and Open(false, 1),
        // the same pattern as the other managers.
        TConnectManager.Self.Open( true, 1 );

        yield return MGameSys.DoStartCoroutine( TLoginAwardManager.Init() );

        TConnectManager.Self.Open( false, 1 );
        OpenLoginAwardUI();

    }

    void OpenLoginAwardUI()
    {
        TLoginAwardManager.Self.mUI.Show();
    }

    void FinishBtn()
    {
        // End of the text-paging path: hides the panel, then the same lobby hand-off as
        // FBPostEvent.
        this.gameObject.SetActive( false );
        MNpcManager.Self.Visible( true );
        TMainUIManger.sLobbyState = eLobby.None;
        mIsWelcomeFinish = true;
        MMapChanSys.Self.LoginToLobbyFinish();
    }

    public void ShowBulletin_2()
    {        
        // Loads the page at TFileWeb entry 13 into the shared web view. OkBtnEvent_2 closes it
        // later.
        string aFilePath = TFileWeb.Self.GetWebUrl( 13 );
        Debug.Log( "Path: " + aFilePath );
        MWebViewConsole.Self.LoadUrl( aFilePath, true );
    }

    public void ShowBulletin()
    {
        // Slides only while the panel is active. Otherwise the call does nothing.
        if( this.gameObject.activeSelf == true )
        {
            TweenPosition.Begin( this.gameObject, 1, new Vector3( 44.67773f, -142.5607f, -442.9243f ) );
        }
    }
    /// <summary>
    /// Only grows the array and never shrinks it. With a length of 8, ReSize(5) changes nothing,
    /// and ReSize(10) keeps the first 8 entries and adds two nulls.
    /// </summary>
    public static void ReSize( int iSize )
    {
        if( mSystemBulletinAy == null )
        {
            mSystemBulletinAy = new string[iSize];
        }
        if( mSystemBulletinAy.Length < iSize )
        {
            System.Array.Resize( ref mSystemBulletinAy, iSize );
        }
    }
    /// <summary>
    /// Counts '\n' characters. Each extra line adds 30 to both frame heights, moves the button down
    /// 30 and moves the middle-left text down 15. Two newlines give an inner height of 127, an
    /// outer height of 318, a button y of 65 and a text y of 179.
    /// </summary>
    void SetBulletinBoardWidth( int iBulletinNum )
    {
        char[] aCharAy = mSystemBulletinAy[iBulletinNum].ToCharArray();
        int aLineNum = 0;
        for( int j = 0 ; j < aCharAy.Length ; j++ )
        {
            if( aCharAy[j].ToString() == "\n" )
            {
                aLineNum++;
            }
        }

        mInnerFrame.LocalScale( new Vector3( 431.6513f, 67 + 30 * aLineNum, 1 ) );
        mOuterFrame.LocalScale( new Vector3( 505.3124f, 258 + 30 * aLineNum, 1 ) );
        mOkBtn.LocalPostion( new Vector3( -46.13919f, 125 - 30 * aLineNum, -18.6145f ) );
        mText.gameObject.LocalPostion( new Vector3( -243.875f, 209 - 15 * aLineNum, -6.503052f ) );
    }

    void test()
    {
        ReSize( 8 );
        mSystemBulletinAy[0] = "歡迎來到三國Touch";
        mSystemBulletinAy[1] = "歡迎來到三國Touch\n歡迎來到三國Touch";
        mSystemBulletinAy[2] = "歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch";
        mSystemBulletinAy[3] = "歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch";
        mSystemBulletinAy[4] = "歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch";
        mSystemBulletinAy[5] = "歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch";
        mSystemBulletinAy[6] = "歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch";
        mSystemBulletinAy[7] = "歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch\n歡迎來到三國Touch";
    }
}

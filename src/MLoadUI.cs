/*
 * Drives the loading screen: a first-load panel with a bar, spinner and percent text built in
 * Awake, and a per-load picture with a random tip that Open builds and Close tears down. Progress
 * is a stack of nested load levels: AddLoad pushes a level, AddPercent raises the bar's target by
 * that level's share and pops the level when its count runs out, and Update moves the bar toward
 * the target. Download progress arrives through AddUpdateLoad, UpdateLoadFin and UpdateLoadSize.
 * ChangeLoadPic swaps in a random picture atlas for the next Open.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
///  ロード画面
/// </summary>
public class MLoadUI : MonoBehaviour
{
    /// <summary>
    /// Number of load artworks; an ID is drawn from 1 to this value inclusive.
    /// </summary>
    private const int cLoadCount = 30;                  ///< ランダムに出る画像の枚数
    /// <summary>
    /// Inclusive range of UI text IDs for the tips; Open and ChangeText add 1 to the upper bound
    /// because Random.Range with ints excludes it.
    /// </summary>
    private const int cMinTextRange = 230001;
    private const int cMaxTextRange = 230134;

    /// <summary>
    /// Set in Awake, so any instance created later replaces the reference; Init makes one only when
    /// none exists.
    /// </summary>
    static public MLoadUI Self;                         ///< メンバーアクセス用ポインタ

    // 追加点
    public  TOnEvent    mOnUIClose      = null;
    private UISprite    mLoadPic        = null;         ///< ロードイメージ
    private UIAtlas     mLoadAtla       = null;         ///< ロードテクスチャアトラス
    private UISlider    mLoadBar        = null;         ///< ロードバー
    /// <summary>
    /// Depth of the level stack; the two arrays below are indexed by level, with the top at
    /// mLoadKindCount - 1.
    /// </summary>
    private int         mLoadKindCount  = 0;            ///< 同時にいくつローディングか
    /// <summary>
    /// Each entry is what one step of that level is worth on the whole bar: the parent's step
    /// divided by the level's count.
    /// </summary>
    private float[]     mAddPercentAy   = null;         ///< 進むパーセンテージ
    private float[]     mLoadCountAy    = null;         ///< ロードカウント
    /// <summary>
    /// Counts nested levels still open; each one that ends makes the parent's next step add
    /// nothing, since the child's steps already filled that share.
    /// </summary>
    private int         mSleepCount     = 0;            ///< 休止回数
    private bool        mNextIsSleep    = false;        ///< 次は休止か
    private byte        mShowPercentKind = 0;           ///< 0 = 表示しない 1 = 回数で表示 2 = 容量で表示
    private string      mUpdateText = null;

    private TweenScale  mLoadScale  = null;             ///< ロード画像拡大
    private TweenRotation mLoadRot  = null;             ///< ロード画像回転

    private int         mNowLoadID  = 0;                ///< 今のバンドルリストの番号
    private int         mDelLoadID  = 0;                ///< 削除するリストの番号
    private GameObject  mPanel      = null;

    /// <summary>
    /// Target the bar moves toward in Update; AddPercent raises it, and StartLoad, Open and Clear
    /// reset it to 0.
    /// </summary>
    private float       mLimitLoadValue = 0.0f;         ///< 最大MAX 0.99f 

    /// <summary>
    /// ロード時に表示する物
    /// </summary>
    private GameObject FirstLoadObj = null;
    private TextMesh   mLoadText            = null;     ///< 下につく小さい文章
    private int[]      mSmallPagePicAy      = {1,3,22,25};//!< sにするときのskappiImageロードFlash画像

    public GameObject   mFlower     = null;
    public TextMesh     mPercentText = null;

    private float   mFTPMaxCount = 0.0f;
    private int     mFTPNowCount = 0;
    private float   mFTPMaxSize = 0.0f;
    private float   mFTPNowSize = 0.0f;

    /// <summary>
    /// Holds the eLoadAnimState of a pending close, or -1 when none is pending.
    /// </summary>
    private int   mCloseEvtID = -1;

    private GameObject mTurnObj = null;                //<回転するやつ

    public  bool mDownloadFlag = false;

    private void Awake()
    {
        Self = this;
        mFTPMaxSize = 0;
        mFTPNowSize = 0;

        // The prefab must exist before InitPercentText runs, because that method parents the
        // percent text to it.
        FirstLoadObj = GBuild.BuildPrefab("Loading/FirstLoad");
        mLoadBar = FirstLoadObj.GetComponent<UISlider>("Bar");
        MGameSys.Self.Anchor2D.AddChild(FirstLoadObj);
        FirstLoadObj.LocalScale(Vector3.one);
        FirstLoadObj.LocalPostion(new Vector3(
        0.6607127f,0.4515753f,-545.7846f));

        InitPercentText();

        mAddPercentAy = new float[0];
        mLoadCountAy  = new float[0];

        mTurnObj = FirstLoadObj.FindChild("Turn").gameObject;
        mTurnObj.SetActive(true);
        mTurnObj.LocalPostion(new Vector3(193.2063f, -413.4946f, -29.99997f));
        mDownloadFlag = false;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    static public void Init()
    {
        if (Self != null)
        {
            return;
        }
        // AddComponent runs Awake at once, and Awake sets Self.
        GameObject aObj = new GameObject("LoadSystem");
        Self = aObj.AddComponent<MLoadUI>();
    }

    /// <summary>
    /// ロードを開放する
    /// </summary>
    static public IEnumerator FirstFree()
    {
        if (Self.FirstLoadObj == null)
        {
            yield break;
        }

        // After this mLoadBar is null: Update skips the bar, while SetLoadBar, StartLoad and Clear
        // need a bar and so belong before this call.
        Destroy(Self.FirstLoadObj.gameObject);

        Self.FirstLoadObj = null;
        Self.mLoadBar = null;
    }

    /// <summary>
    /// 花の挿入
    /// </summary>
    public void SetFlower(GameObject iObj)
    {
        mFlower = GBuild.BuildGameObject(iObj);
        MGameSys.Self.Anchor2D.AddChild(mFlower.gameObject);
        mFlower.LocalScale(new Vector3(70.0f,70.0f,1.0f));
        mFlower.LocalPostion(new Vector3(266.1284f, -348.2657f, -486.4584f));
        mFlower.SetActive(false);
    }

    /// <summary>
    /// テクスチャアトラスを入れ替える
    /// </summary>
    public IEnumerator ChangeLoadPic()
    {
        //前回のアトラスを開放する
        yield return MGameSys.Self.StartCoroutine(FreeLoad());

        //テクスチャアトラス取得
        yield return MGameSys.Self.StartCoroutine(InitLoad());

        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.FreeBundle());     
    }

    /// <summary>
    /// テクスチャアトラスロード終わるまで待つ
    /// </summary>
    private IEnumerator InitLoad()
    {
        // Yielding a plain value waits one frame before the work; FreeLoad and LoadFinish start
        // the same way.
        yield return true;

        int aID = UnityEngine.Random.Range(1,cLoadCount+1);

        if (GAssetDLoad.sSetData.SizeKind == "s")
        {
            aID = mSmallPagePicAy[UnityEngine.Random.Range(0,mSmallPagePicAy.Length)];
        }

        mNowLoadID = aID;

        // Bundle and asset both carry the name "Load" plus the ID, e.g. Load7, and LoadFinish
        // looks up that same name.
        BundleInfoType aBundleInfo = new BundleInfoType("Load" + mNowLoadID, (uint)ERsrcTypeFolder.Common);

        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(aBundleInfo, LoadFinish));
    }

    /// <summary>
    /// 取得したバンドルをゲームオブジェクトにして取得する
    /// </summary>
    private IEnumerator LoadFinish(UnityEngine.Object[] iBundle)
    {
        yield return true;
        //ここで画像のアトラスを入れる
        GameObject aObj = Extension.Load(iBundle, "Load" + mNowLoadID, typeof(GameObject)) as GameObject;
        mLoadAtla = aObj.GetComponent<UIAtlas>();
    }

    /// <summary>
    /// 前回のテクスチャアトラスを開放する
    /// </summary>
    private IEnumerator FreeLoad()
    {
        yield return true;
         
        // mDelLoadID is set only by Close, so nothing is released until a screen has closed once;
        // the ID freed is that of the picture shown then.
        if (mDelLoadID > 0 && mLoadAtla != null)
        {
            //ゲームオブジェクト開放
            BundleInfoType aBundleInfo = new BundleInfoType("Load" + mDelLoadID, (uint)ERsrcTypeFolder.Common);
            GAssetDLoad.FreeBundle(aBundleInfo);
        }
        // Cleared even when nothing was freed, so an Open before the new atlas arrives gives the
        // picture no atlas.
        mLoadAtla = null;
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void Update()
    {
        if (mDownloadFlag)
        {
            DoGetDonwLoadValue();
        }
        if(mTurnObj != null)
        {
            // Spins the turn object by lowering its z angle 200 degrees per second.
            mTurnObj.EulerAngles(new Vector3(0.0f,0.0f,mTurnObj.EulerAngles().z + (Time.deltaTime * -200.0f)));
        }
        if (mLoadBar == null || !mLoadBar.gameObject.activeSelf)
        {
            return;
        }

        // The bar fills at 1.0 per second until it reaches mLimitLoadValue.
        float aValue = mLoadBar.sliderValue;

        aValue += Time.deltaTime;
        if (aValue > mLimitLoadValue)
        {
            // The cap also pulls the bar down at once when the target has been reset below the
            // current value, as Open does without touching the slider.
            aValue = mLimitLoadValue;
        }
        mLoadBar.sliderValue = aValue;
    }

    /// <summary>
    /// ロード％表示初期化
    /// </summary>
    public void InitPercentText()
    {
        mPercentText = GBuild.BuildPrefab("TextMesh/Text","Percent").GetComponent<TextMesh>();
        FirstLoadObj.AddChild(mPercentText.gameObject);
        mPercentText.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
        mPercentText.transform.localPosition = new Vector3(-124.2932f,-443.1414f,-31.44949f);
        mPercentText.characterSize = 8.0f;
        mPercentText.fontSize = 30;
        mPercentText.text = string.Empty;
    }

    /// <summary>
    /// ロードバー
    /// </summary>
    /// <param name="iValue">0.0からスタート 1.0アップでロード終了</param>
    public void SetLoadBar(float iValue)
    {
        mLoadBar.sliderValue = iValue;
    }

    /// <summary>
    /// ロードを追加する
    /// </summary>
    public void AddLoad(float iCount)
    {
        // Zero or negative counts push no level, so a StartLoad with no coroutines leaves the
        // target at 0.
        if (iCount <= 0)
        {
            return;
        }

        // A level pushed while another is open is nested, and its end must make the parent skip
        // its next step.
        if (mLoadKindCount != 0)
        {
            ++mSleepCount;
        }

        ++mLoadKindCount;

        if (mLoadKindCount > mAddPercentAy.Length)
        {
            System.Array.Resize(ref mAddPercentAy, mLoadKindCount);
        }
        if (mLoadKindCount > mLoadCountAy.Length)
        {
            System.Array.Resize(ref mLoadCountAy, mLoadKindCount);
        }

        int aKind = mLoadKindCount - 1;

        mLoadCountAy[aKind] = iCount;
        if (aKind == 0)
        {
            // Example: AddLoad(4) gives steps of 0.25; a nested AddLoad(5) then gives 0.25 / 5 =
            // 0.05, so its five steps fill one outer step.
            mAddPercentAy[aKind] = (1.0f / iCount);
        }
        else
        {
            mAddPercentAy[aKind] = (mAddPercentAy[aKind-1] / iCount);
        }
    }

    public void AddUpdateLoad(byte iKind, float iCount,float iMaxSize)
    {
        mFTPMaxSize = iMaxSize;
        mFTPMaxCount = iCount;
        mFTPNowCount = 0;

        // Kind 1 shows the percent display at once; other kinds wait for UpdateStartOne or
        // UpdateLoadFin to show it.
        mShowPercentKind = iKind;

        if (mShowPercentKind == 1)
        {
            PercentVisible = true;
        }

        AddLoad(iCount);
    }

    /// <summary>
    /// ロードシーン開始時に呼ばれる
    /// </summary>
    public IEnumerator StartLoad(TOnEvent iOnAllLoad, params IEnumerator[] iLoadInfoAy)
    {
        mLimitLoadValue = 0.0f;
        mLoadBar.gameObject.SetActive(true);

        int aLen = iLoadInfoAy.Length;

        AddLoad(aLen);

        for (int i = 0; i < aLen; ++i)
        {
            // The target is raised before each coroutine runs, so the bar leads the work by one
            // step: with 4 coroutines it aims at 0.75 while the third runs. A coroutine that
            // pushes its own level fills the next outer share, and the outer step after it adds
            // nothing.
            AddPercent();
            yield return MGameSys.Self.StartCoroutine(iLoadInfoAy[i]);
        }

        //最後に呼びたいメソッド
        if (iOnAllLoad != null)
        {
            iOnAllLoad();
        }
    }



    /// <summary>
    /// ロードバーを上げる
    /// </summary>
    public void AddPercent()
    {
        if (mLoadKindCount == 0)
        {
            return;
        }
        int aKind = mLoadKindCount - 1;
        if (!mNextIsSleep)
        {
            mLimitLoadValue += mAddPercentAy[aKind];
        }
        else
        {
            mNextIsSleep = false;
        }

        // The level pops only when its count reaches exactly 0, so counts are expected to be whole
        // numbers.
        --mLoadCountAy[aKind];
        if (mLoadCountAy[aKind] == 0)
        {
            DeleteLoad();
        }
    }

    public void UpdateLoadFin(float iFTPSize)
    {
        ++mFTPNowCount;
        PercentVisible = true;
        // Example: with 3 files the third call hides the display again; the first two leave it on.
        if (mFTPNowCount >= mFTPMaxCount)
        {
            PercentVisible = false;
        }

        AddPercent();
    }

    /// <summary>
    /// ロード容量設定
    /// </summary>
    public void UpdateLoadSize(float iFTPSize)
    {
        mFTPNowSize = iFTPSize;
    }

    public void UpdateStartOne(string iFileName)
    {
        PercentVisible = true;
        mUpdateText = iFileName;
    }

    public bool PercentVisible
    {
        // The info UI is toggled only on first download or when sNODecompress is set.
        set
        {
            mDownloadFlag = value;
            mPercentText.gameObject.SetActive(value); 
            if (TFTPUIMgr.Self != null 
                && TFTPUIMgr.Self.mLoadInfoUI != null)
            {
				if(GAssetDLoad.sSetCode.IsFirstDownload || DefineCenter.sNODecompress)
				{
	                TFTPUIMgr.Self.mLoadInfoUI.gameObject.SetActive(value);
	            }
			}
        }
    }

    public void UpdateFail(string iText)
    {
        mPercentText.text = mUpdateText + "UpdateFail" + iText;
    }

    private void DoGetDonwLoadValue()
    {
        ShowPercent(GAssetDLoad.Progress);
    }

    public void ShowPercent(float iValue)
    {
        if(TFTPUIMgr.Self != null)
        {
            if(TFTPUIMgr.Self.mLoadInfoUI != null)
            {
                // Shows size and file count as now/max, with sizes divided by 1024 and truncated:
                // 5120 of 10240 reads 5/10.
                TFTPUIMgr.Self.mLoadInfoUI.Show((int)(mFTPNowSize / 1024.0f) + "/" + (int)(mFTPMaxSize / 1024.0f), mFTPNowCount + "/" + mFTPMaxCount);
            }
        }
    }

    public void Clear()
    {
        // Drops any pending close event and empties the level stack, so the next StartLoad begins
        // from an empty bar.
        MGameSys.Self.mTimeEvent.Remove(ref mCloseEvtID);

        mLoadKindCount = 0;
        mLoadBar.sliderValue = 0.0f;
        mLimitLoadValue = 0.0f;
    }

    /// <summary>
    /// ロードカウント
    /// </summary>
    private void DeleteLoad()
    {
        if (mLoadKindCount == 0)
        {
            return;
        }
        
        --mLoadKindCount;
        // Popping a nested level sets mNextIsSleep, so the parent's next AddPercent only counts
        // down without raising the target.
        if (mSleepCount > 0)
        {
            mNextIsSleep = true;
            --mSleepCount;
        }
    }

    private void CloseSelf()
    {
        if (mFlower != null)
        {
            mFlower.SetActive(false);
        }

        // The tweens are added disabled, so nothing plays until the Begin calls below start them.
        mLoadScale = mLoadPic.AddComponent<TweenScale>();
        mLoadScale.enabled = false;

        mLoadRot = mLoadScale.AddComponent<TweenRotation>();
        mLoadRot.enabled = false;

        // The picture jumps to 640 by 960, then shrinks to scale one over 0.7 seconds while the
        // 0.1 second turn to 180 degrees loops; when the shrink ends, CloseEvent stops the turn
        // and runs Close.
        mLoadScale.transform.localScale    = new Vector3(640.0f,960.0f,1.0f);
        mLoadScale.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);

        Quaternion aRotQ = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
        aRotQ.eulerAngles = new Vector3(0.0f,0.0f,180.0f);

        TweenRotation.Begin(mLoadScale.gameObject, 0.10f, aRotQ);
        mLoadRot.style = UITweener.Style.Loop;

        TweenScale.Begin(mLoadScale.gameObject, 0.7f, Vector3.one);
        mLoadScale.onFinished = CloseEvent;
    }

    private void SmallClose()
    {
        if (mFlower != null)
        {
            mFlower.SetActive(false);
        }
        if(mLoadPic == null)
        {
            Debug.Log("mLoadPic null");
        }

        // Same 0.7 second shrink from 640 by 960 as CloseSelf but without the turn, ending in
        // Close through CloseEvent.
        mLoadScale = mLoadPic.AddComponent<TweenScale>();
        mLoadScale.enabled = false;
        mLoadScale.transform.localScale = new Vector3(640.0f, 960.0f, 1.0f);
        TweenScale.Begin(mLoadScale.gameObject, 0.7f, Vector3.one);
        mLoadScale.onFinished = CloseEvent;
    }

    public void Open(bool iVisible, eLoadAnimState iKind)
    {
        if (iVisible)
        {
            // Opening cancels any pending close: both the timed event and every Invoke on this
            // component, including a delayed Close, CloseSelf or SmallClose.
            MGameSys.Self.mTimeEvent.Remove(ref mCloseEvtID);
            CancelInvoke();
            // The picture of a screen whose close was cancelled (or still shrinking) goes now.
            if (mLoadPic != null)
            {
                Destroy(mLoadPic.transform.parent.gameObject);
            }
            mLimitLoadValue = 0.0f;

            GameObject aObj = GBuild.BuildPrefab("Loading/Load");
            // The sprite sits on the child named Load, so Open and Close destroy its parent to
            // remove the whole screen.
            mLoadPic = aObj.GetComponent<UISprite>("Load");
            MGameSys.Self.Anchor2D.AddChild(aObj);
            aObj.LocalScale(Vector3.one);
            aObj.LocalPostion(new Vector3(-0.1243218f, 0.4735483f, -452.4293f));

            mLoadText = mLoadPic.GetComponent<TextMesh>("LoadText");
            if( CSystem.cLanguage == "EN" 
            ||  CSystem.cLanguage == "KR")
            {
                mLoadText.characterSize = 10.0f;
            }

            if (TDynamicTextManager.Self != null)
            {
                TDynamicTextManager.Self.AddFont(mLoadText);
            }

            string aText = string.Empty;
            if (mFlower != null)
            {
                // A tip appears only after SetFlower has run; ToNewline wraps it at 36 for EN and
                // KR, at 60 for TAI and at 30 otherwise.
                int aTextRND = UnityEngine.Random.Range(cMinTextRange,cMaxTextRange+1);
                if( CSystem.cLanguage == "EN" 
                ||  CSystem.cLanguage == "KR")
                {
                    aText = TUITextManager.Self.GetUIText(aTextRND).ToNewline(36);
                }else if( CSystem.cLanguage == "TAI") {
                    aText = TUITextManager.Self.GetUIText(aTextRND).ToNewline(60);
                }
                else
                {
                    aText = TUITextManager.Self.GetUIText(aTextRND).ToNewline(30);
                }
            }
            mLoadText.fontStyle = FontStyle.Normal;
            mLoadText.text = aText.ToHtmlColor("#000000");

            mLoadPic.atlas = mLoadAtla;
            // Without an atlas the picture gets no sprite name and no click handler; with one, a
            // click sends ChangeText to this object for a new tip.
            if (mLoadAtla != null)
            {
                mLoadPic.spriteName = mLoadAtla.name;
                UIButtonMessage aButtonMessage = mLoadPic.AddComponent<UIButtonMessage>();
                aButtonMessage.trigger = UIButtonMessage.Trigger.OnClick;
                aButtonMessage.target = this.gameObject;      
                aButtonMessage.functionName = "ChangeText";
            }            
          
            Self.gameObject.SetActive(true);
            if (mFlower != null)
            {
                mFlower.SetActive(true);
            }
        }
        else
        {
            // A close already pending wins; later requests, even of another kind, are ignored
            // until Close sets the ID back to -1.
            if (mCloseEvtID != -1)
            {
                return;
            }
            mCloseEvtID = (int)iKind;
            // None closes after 0.2 seconds with no animation; Rot and Small wait 1 second, then
            // animate before Close.
            switch( iKind)
            {
                case eLoadAnimState.None:
 					Invoke("Close",0.20f);
					break;
                case eLoadAnimState.Rot:
	                Invoke("CloseSelf",1.0f);
					break;
                case eLoadAnimState.Small:
	                Invoke("SmallClose",1.0f);
					break;
            }
        }
    }
    
    void ChangeText()
    {
        if( mLoadText == null) {
            return;
        }
        
        string aText = string.Empty;
        int aTextRND = UnityEngine.Random.Range(cMinTextRange,cMaxTextRange+1);
        if( CSystem.cLanguage == "EN" 
        ||  CSystem.cLanguage == "KR") {
            aText = TUITextManager.Self.GetUIText(aTextRND).ToNewline(36);
        }else if( CSystem.cLanguage == "TAI") {
            aText = TUITextManager.Self.GetUIText(aTextRND).ToNewline(60);
        }
        else {
            aText = TUITextManager.Self.GetUIText(aTextRND).ToNewline(30);
        }
        mLoadText.text = aText.ToHtmlColor("#000000");  
    }

    private void CloseEvent(UITweener iTweener)
    {
        if (mLoadRot != null)
        {
            mLoadRot.enabled = false;
        }

        this.Close();
    }

    private void Close()
    {
        if (mFlower != null)
        {
            mFlower.SetActive(false);
        }
        if (Self.FirstLoadObj != null)
        {
            Self.FirstLoadObj.SetActive(false);
        }

        mCloseEvtID = -1;

        mLoadKindCount = 0;

        // Marks the picture just shown for release by the next FreeLoad.
        mDelLoadID = mNowLoadID;

        if (mLoadPic != null)
        {
            Destroy(mLoadPic.transform.parent.gameObject);
        }

        mLoadPic = null;
        mLoadText = null;
        Resources.UnloadUnusedAssets();

        if(mOnUIClose != null)
        {
            mOnUIClose();
        }
    }
}

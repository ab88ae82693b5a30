/*
 * Plays a scripted dialogue scene before certain wars. Static Init builds the panel once or reuses
 * it, then runs InitScheduling, which fetches the current war's plot through TPlotFile, destroys
 * the previous avatars and calls AnalysisStep to build one avatar per talking character and one
 * per scene character. Static Play then runs PlayPlot, which shows one step per press of the next
 * button. Skip and the debug button set the shared mIsSkip flag, which ends playback at the next
 * check. Free destroys the avatars and the panel. Init must finish before Play, because PlayPlot
 * reads the step list and avatar arrays that Init fills.
 */
using FittingData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SecurityLib;

//\u52D5\u756B
public struct TPlot
{
    /// <summary>
    /// Plot identifier.
    /// </summary>
    public ushort ID;
    public string PlotName;
    /// <summary>
    /// NPC IDs of the scene characters; TSceneSolder.Idx and mSceneSolderAy use the same index.
    /// </summary>
    public List<int> SceneSolderList;
    /// <summary>
    /// NPC IDs of the speakers; TTalkSolder.Idx indexes this list, and GoStep also uses the entry
    /// to look up the speaker's display name.
    /// </summary>
    public List<int> TalkSolderList;
    /// <summary>
    /// Steps are played in list order, one per press of the next button.
    /// </summary>
    public List<TStep> StepList;
    /// <summary>
    /// All three lists start empty, so steps and characters can be added without null checks.
    /// </summary>
    public TPlot(ushort iID, string iPlotName)
    {
        ID = iID;
        PlotName = iPlotName;
        StepList = new List<TStep>();
        SceneSolderList = new List<int>();
        TalkSolderList = new List<int>();
    }
};

//\u52D5\u756B\u7531\u4EA4\u8AC7\u7684\u4EBA\u958B\u59CB
public struct TStep
{
    public TTalkSolder Talk;
    public List<TSceneSolder> SceneList;
    /// <summary>
    /// Prefills one entry per scene character with index i, Idle and ScenePos None, so a step hides
    /// every scene character whose entry is not changed. For example, a count of 3 gives hidden
    /// entries 0, 1 and 2.
    /// </summary>
    public TStep(TTalkSolder iTalk, int iSceneSolderCount)
    {
        Talk = iTalk;
        SceneList = new List<TSceneSolder>();
        for (int i = 0; i < iSceneSolderCount; ++i)
        {
            SceneList.Add(new TSceneSolder(i, eSangoAnim.Idle, eFace.Idle, eScenePos.None));
        }
    }
};

//\u4EA4\u8AC7\u7684\u4EBA\u7684\u52D5\u8DDF\u4E0A\u4E0B\u6587
public struct TTalkSolder
{
    /// <summary>
    /// Index into TalkSolderList and mTalkSolderAy.
    /// </summary>
    public int Idx;
    public eSangoAnim SolderAnim;
    /// <summary>
    /// Key passed to TPlotTalk.GetWord to fetch the spoken line.
    /// </summary>
    public int SolderTalkID;
    /// <summary>
    /// Cast to int and passed to PlayAnim together with the animation.
    /// </summary>
    public eFace SolderFace;
    public TTalkSolder(int iIdx, eSangoAnim iSolderAnim, int iSolderTalkID, eFace iSolderFace)
    {
        Idx = iIdx;
        SolderAnim = iSolderAnim;
        SolderTalkID = iSolderTalkID;
        SolderFace = iSolderFace;
    }
}

//\u5834\u666F\u4EBA\u7269\u7684\u52D5\u8DDF\u4E0A\u4E0B\u6587
public struct TSceneSolder
{
    /// <summary>
    /// Chooses which avatar in mSceneSolderAy this entry drives; it need not equal the entry's
    /// position in the list.
    /// </summary>
    public int Idx;
    public eSangoAnim SolderAnim;
    public eFace SolderFace;
    /// <summary>
    /// None hides the character; the other values are mapped by Pos to fixed world points.
    /// </summary>
    public eScenePos ScenePos;
    public TSceneSolder(int iIdx, eSangoAnim iSolderAnim, eFace iSolderFace, eScenePos iScenePos)
    {
        Idx = iIdx;
        SolderAnim = iSolderAnim;
        SolderFace = iSolderFace;
        ScenePos = iScenePos;
    }
}

public class MPlotPlayer : MonoBehaviour
{
    private const string cLoadPath = "Plot/PlotData";
    /// <summary>
    /// War IDs from this value up to 29999 are looked up in TFileWar, and IDs from 30000 to 39999
    /// in TFileYYWar.
    /// </summary>
    private const int cFirstIDNum = 20000;
    /// <summary>
    /// Set by Awake and by Init, and cleared by Free, so the next Init builds a new panel.
    /// </summary>
    public static MPlotPlayer Self = null;
    private TextMesh mTalk;
    private TextMesh mName;

    private List<TPlot> mPlotList;
    private TPlot mNowPlot;
    private List<TStep> mNowStepList;
    /// <summary>
    /// Parallel to mNowPlot.TalkSolderList and created by AnalysisStep.
    /// </summary>
    private SangoAvatar[] mTalkSolderAy;
    /// <summary>
    /// Parallel to mNowPlot.SceneSolderList and created by AnalysisStep.
    /// </summary>
    private SangoAvatar[] mSceneSolderAy;
    /// <summary>
    /// Set by NextBtnEvent; PlayPlot clears it before each wait.
    /// </summary>
    private bool mIsNext;
    /// <summary>
    /// Set by Skip or the debug button; PlayPlot checks it before each step and on every frame
    /// while it waits.
    /// </summary>
    private bool mIsSkip;
    private UIButtonMessage mNextBtnEvent;

    private bool mTestFlag;
    /// <summary>
    /// When 0 or more, FindPlot matches this ID instead of the war's PID.
    /// </summary>
    public int mTestPlotID;

    private void Awake()
    {
        // The panel survives scene loads; only Free destroys it.
        DontDestroyOnLoad(gameObject);
        Self = this;
        mTalk = this.GetComponent<TextMesh>("Talk");
        mName = this.GetComponent<TextMesh>("PlotPlane_2/Name");
        TDynamicTextManager.Self.AddFont(mTalk);
        TDynamicTextManager.Self.AddFont(mName);

        // EN and KR override the text sizes; other languages keep the prefab's values.
        if (CSystem.cLanguage == "EN" || CSystem.cLanguage == "KR")
        {
            mTalk.characterSize = 12;
            mTalk.fontSize = 20;
            mName.characterSize = 16;
        }

        // Pressing the InfoFrame_1_1 child sends NextBtnEvent to this object when the press
        // starts, not when it is released.
        mNextBtnEvent = this.FindChild("InfoFrame_1_1").AddComponent<UIButtonMessage>();
        mNextBtnEvent.functionName = "NextBtnEvent";
        mNextBtnEvent.target = gameObject;
        mNextBtnEvent.trigger = UIButtonMessage.Trigger.OnPress;

        mIsNext = false;
        mIsSkip = false;
        // -1 turns off the test plot override in FindPlot.
        mTestPlotID = -1;
    }

    private void OnGUI()
    {
        // The Skip button is drawn only in debug mode.
        if (DefineCenter.sDebugMode == false)
            return;


        if (GUI.Button(new Rect(220, 10, 50, 30), "Skip"))
        {
            mIsSkip = true;
        }
    }

    public static IEnumerator Init()
    {
        // Waits one frame before doing anything.
        yield return true;
        // Goes on only when the current war has a non-zero plot PID: IDs 20000–29999 through
        // TFileWar, 30000–39999 through TFileYYWar, or the player's NFID war through TFileWar.
        // Otherwise nothing is built.
        if (!((TFileWar.sNowWarID >= cFirstIDNum && TFileWar.sNowWarID < 30000 && TFileWar.Self.FindWar(TFileWar.sNowWarID).PID != 0) ||
            (TFileWar.sNowWarID >= 30000 && TFileWar.sNowWarID < 40000 && TFileYYWar.Self.FindWar(TFileWar.sNowWarID).PID != 0) ||
            (GManData.mPlayer.NFID == TFileWar.sNowWarID && TFileWar.Self.FindWar(TFileWar.sNowWarID).PID != 0)))
            yield break;

        
        // An existing panel is reused: its plot data is reloaded, but it is not parented or placed
        // again.
        if (Self != null)
        {
            yield return Self.StartCoroutine(Self.InitScheduling());
            yield break;
        }

        // On first use the prefab is built and its plot is loaded, then it is attached under the
        // 2D anchor at x 151 with unit scale.
        Self = GBuild.BuildPrefab<MPlotPlayer>("Plot/PlotPlane", "PlotPlane");
        yield return Self.StartCoroutine(Self.InitScheduling());

        MGameSys.Self.Anchor2D.AddChild(Self.gameObject);
        Self.transform.localPosition = new Vector3(151f, 0, 0);
        Self.LocalScale(Vector3.one);
    }

    public static IEnumerator Free()
    {
        if (Self == null)
        {
            yield break;
        }
        // The loading screen is opened before teardown.
        MGameSys.Self.LoadingIsOpen();

        yield return true;
        // Talk avatars are children of this object, but scene avatars are not, so FreeStep is
        // needed to remove the scene avatars before the panel goes.
        Self.FreeStep();
        Destroy(Self.gameObject);
        Self = null;
        yield return MGameSys.Self.StartCoroutine(MLoadUI.Self.ChangeLoadPic());
    }

    private IEnumerator AnalysisStep()
    {
        // Array index i matches index i of the plot's NPC lists.
        mTalkSolderAy = new SangoAvatar[mNowPlot.TalkSolderList.Count];
        mSceneSolderAy = new SangoAvatar[mNowPlot.SceneSolderList.Count];

        for (int i = 0; i < mTalkSolderAy.Length; ++i)
        {
            GameObject aObj = new GameObject("TalkSodler" + i);
            aObj.AddComponent<Avatar>();
            mTalkSolderAy[i] = aObj.AddComponent<SangoAvatar>();
            // Talk avatars are parented to the panel, so the local coordinates set in
            // TalkTransform are relative to it. Scene avatars stay unparented and are placed in
            // world space by Pos.
            mTalkSolderAy[i].transform.parent = transform;

            // Each NPC model is loaded fully before its animation starts.
            yield return StartCoroutine(mTalkSolderAy[i].SetNPCID(mNowPlot.TalkSolderList[i]));
            yield return StartCoroutine(mTalkSolderAy[i].PlayAnim(eSangoAnim.Idle));

            mTalkSolderAy[i].oRole.transform.localScale = Vector3.one;

            TalkTransform(mTalkSolderAy[i]);
            // Every avatar starts hidden; GoStep shows only the ones a step uses.
            mTalkSolderAy[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < mSceneSolderAy.Length; ++i)
        {
            GameObject aObj = new GameObject("SceneSodler" + i);
            aObj.AddComponent<Avatar>();
            mSceneSolderAy[i] = aObj.AddComponent<SangoAvatar>();
            yield return StartCoroutine(mSceneSolderAy[i].SetNPCID(mNowPlot.SceneSolderList[i]));
            yield return StartCoroutine(mSceneSolderAy[i].PlayAnim(eSangoAnim.Idle));

            mSceneSolderAy[i].oRole.transform.localScale = Vector3.one;
            mSceneSolderAy[i].transform.eulerAngles = new Vector3(0, 0, 0);
            // Scene characters are drawn at 0.7 of their size in x and y.
            mSceneSolderAy[i].gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            mSceneSolderAy[i].gameObject.SetActive(false);
        }
    }

    public static IEnumerator Play()
    {
        // Same plot check as Init; with no plot, nothing plays.
        if (!((TFileWar.sNowWarID >= cFirstIDNum && TFileWar.sNowWarID < 30000 && TFileWar.Self.FindWar(TFileWar.sNowWarID).PID != 0) ||
            (TFileWar.sNowWarID >= 30000 && TFileWar.sNowWarID < 40000 && TFileYYWar.Self.FindWar(TFileWar.sNowWarID).PID != 0) ||
            (GManData.mPlayer.NFID == TFileWar.sNowWarID && TFileWar.Self.FindWar(TFileWar.sNowWarID).PID != 0)))
            yield break;

        MGameSys.Self.LoadingIsOpen(false);
        // Releases unreferenced assets and waits until that is done before playback.
        yield return Resources.UnloadUnusedAssets();
        //\u64AD\u653E\u52D5\u756B
        yield return Self.StartCoroutine(Self.PlayPlot());
    }

    public IEnumerator PlayPlot()
    {
        for (int i = 0; i < mNowStepList.Count; ++i)
        {
            if (mIsSkip)
                yield break;
            GoStep(i);
            // The flag is cleared after this one-second delay, so presses made while a line first
            // appears are discarded.
            yield return new WaitForSeconds(1f);
            mIsNext = false;
            // Polls once per frame until the next button or a skip.
            while (!mIsNext)
            {
                yield return mIsNext;
                if (mIsSkip)
                    yield break;
            }

            TStep aStep = mNowPlot.StepList[i];
            int aIdx = aStep.Talk.Idx;

            // The speaker is hidden after the press, so the next step's speaker appears alone.
            // Scene characters stay until the next GoStep updates them.
            mTalkSolderAy[aIdx].gameObject.SetActive(false);
        }

        while (mTestFlag)
        {
            yield return mTestFlag;
            if (mIsSkip)
                yield break;

        }
        // When all steps are done, the panel is deactivated but not destroyed; Free does that.
        gameObject.SetActive(false);
    }

    private void GoStep(int iIdx)
    {
        TTalkSolder aTalk = mNowPlot.StepList[iIdx].Talk;
        // The speaker is shown with its shadow hidden, and its animation is started without
        // waiting.
        mTalkSolderAy[aTalk.Idx].gameObject.SetActive(true);
        mTalkSolderAy[aTalk.Idx].mShadow.SetActive(false);
        StartCoroutine(mTalkSolderAy[aTalk.Idx].PlayAnim(aTalk.SolderAnim, (int)aTalk.SolderFace));

        
        mName.fontStyle = FontStyle.Normal;
        mTalk.fontStyle = FontStyle.Normal;
        // The speaker's name comes from the monster table through the speaker's NPC ID, coloured
        // black.
        mName.text = TUITextManager.Self.GetUIText(TFileMonster.Self.mMonster.FindData(mNowPlot.TalkSolderList[aTalk.Idx]).NameID).ToHtmlColor("#000000");
        // Lines are wrapped at 14 by default. EN, TAI and KR fetch the word again and wrap at 21,
        // so the first result is replaced.
        string aTalkStr = TPlotTalk.Self.GetWord(aTalk.SolderTalkID).ToNewline(14);

        if (CSystem.cLanguage == "EN" || CSystem.cLanguage == "TAI" || CSystem.cLanguage == "KR")
        {
            aTalkStr = TPlotTalk.Self.GetWord(aTalk.SolderTalkID).ToNewline(21);
        }

        

        mTalk.text = aTalkStr.ToHtmlColor("#000000");


        // The loop runs over SceneSolderList.Count, so each step's SceneList needs at least that
        // many entries; the TStep constructor provides them.
        TSceneSolder[] aSceneList = mNowPlot.StepList[iIdx].SceneList.ToArray();
        for (int i = 0; i < mNowPlot.SceneSolderList.Count; ++i)
        {
            int aIdx = aSceneList[i].Idx;
            if (aSceneList[i].ScenePos == eScenePos.None)
            {
                // ScenePos None hides the avatar for this step.
                mSceneSolderAy[aIdx].gameObject.SetActive(false);
            }
            else
            {
                // Places the avatar, resets its shadow scale, shows it and starts its animation.
                Pos(mSceneSolderAy[aIdx].gameObject, aSceneList[i].ScenePos);
                mSceneSolderAy[aIdx].mShadow.transform.localScale = Vector3.one;
                mSceneSolderAy[aIdx].gameObject.SetActive(true);
                StartCoroutine(mSceneSolderAy[aIdx].PlayAnim(aSceneList[i].SolderAnim, (int)aSceneList[i].SolderFace));
            }
        }

    }
    private void FreeStep()
    {
        // With no plot loaded yet, the avatar arrays do not exist, so there is nothing to free.
        if (mNowStepList == null)
            return;

        for (int i = 0; i < mSceneSolderAy.Length; ++i)
        {
            // Null entries are skipped, so freeing twice is harmless.
            if (mSceneSolderAy[i] == null)
                continue;
            DestroyObject(mSceneSolderAy[i].gameObject);
            mSceneSolderAy[i] = null;
        }

        for (int i = 0; i < mTalkSolderAy.Length; ++i)
        {
            if (mTalkSolderAy[i] == null)
                continue;
            DestroyObject(mTalkSolderAy[i].gameObject);
            mTalkSolderAy[i] = null;
        }

    }

    private void LoadPlot()
    {
        string aFolderPath = Application.dataPath + "/" + cLoadPath;
        mPlotList = XmlSaveLoad<List<TPlot>>.LoadXmlToPC(aFolderPath, "Plot.xml", 0,
            new Type[] { typeof(TStep), typeof(List<TStep>), typeof(TPlot) });
    }

    private TPlot FindPlot()
    {
        int aPID = 0;

        if (TFileWar.sNowWarID >= cFirstIDNum && TFileWar.sNowWarID < 30000)
            aPID = TFileWar.Self.FindWar(TFileWar.sNowWarID).PID;
        else if (TFileWar.sNowWarID >= 30000 && TFileWar.sNowWarID < 40000)
            aPID = TFileYYWar.Self.FindWar(TFileWar.sNowWarID).PID;

        TPlot aPlot = mPlotList.Find((TPlot iPlot) => {
            if (mTestPlotID >= 0)
                return iPlot.ID == mTestPlotID;
            return iPlot.ID == aPID;
        });
        
        return aPlot;
    }

    private void Pos(GameObject iObj, eScenePos iScenePos)
    {
        // Fixed world points that differ only in x, all at z 13.746893. A value with no case keeps
        // the object's current position.
        switch (iScenePos)
        {
            case eScenePos.Middle:
                iObj.transform.position = new Vector3(49.964954f, 0, 13.746893f);
                break;
            case eScenePos.MiddleLeft:
                iObj.transform.position = new Vector3(50.44286f, 0, 13.746893f);
                break;
            case eScenePos.MiddleRight:
                iObj.transform.position = new Vector3(49.5f, 0, 13.746893f);
                break;
            case eScenePos.Left:
                iObj.transform.position = new Vector3(50.867f, 0, 13.746893f);
                break;
            case eScenePos.Right:
                iObj.transform.position = new Vector3(49.1f, 0, 13.746893f);
                break;
        }
        // Turns the object to face the 3D camera, then keeps only the yaw so it stays upright.
        iObj.transform.LookAt(Puzzle.Self.m3DCamera.transform.position);
        iObj.transform.eulerAngles = new Vector3(0, iObj.transform.eulerAngles.y, 0);
    }

    private IEnumerator InitScheduling()
    {
        // The PID comes from the same war ranges as the check in Init; it stays 0 when none match.
        int aPID = 0;
        if (TFileWar.sNowWarID >= cFirstIDNum && TFileWar.sNowWarID < 30000)
            aPID = TFileWar.Self.FindWar(TFileWar.sNowWarID).PID;
        else if (TFileWar.sNowWarID >= 30000 && TFileWar.sNowWarID < 40000)
            aPID = TFileYYWar.Self.FindWar(TFileWar.sNowWarID).PID;
        else if (GManData.mPlayer.NFID == TFileWar.sNowWarID)
            aPID = TFileWar.Self.FindWar(TFileWar.sNowWarID).PID;

        // TPlotFile loads the plot for this PID, and GetPlot returns it.
        yield return StartCoroutine(TPlotFile.Init(aPID));
        mNowPlot = TPlotFile.Self.GetPlot();
        // Destroys the previous plot's avatars before AnalysisStep replaces the arrays that hold
        // them.
        FreeStep();
        mNowStepList = mNowPlot.StepList;

        // The plot file is released once its plot has been read.
        yield return StartCoroutine(TPlotFile.Free());

        yield return StartCoroutine(AnalysisStep());
        
        yield return new WaitForSeconds(0.1f);
    }

    private void TalkTransform(SangoAvatar iAvatar)
    {
        // LB and LG use a smaller scale and a slightly different offset. MB, MG and every other
        // body type share one setting. All are turned 180 degrees.
        switch (iAvatar.mBodyType)
        {
            case "LB":
            case "LG":
                iAvatar.gameObject.transform.localPosition = new Vector3(-310, -500, -200);
                iAvatar.gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
                iAvatar.gameObject.transform.localScale = new Vector3(540, 540, 400);
                break;
            case "MB":
            case "MG":
                iAvatar.gameObject.transform.localPosition = new Vector3(-340, -530, -200);
                iAvatar.gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
                iAvatar.gameObject.transform.localScale = new Vector3(600, 650, 500);
                break;
            default:
                iAvatar.gameObject.transform.localPosition = new Vector3(-340, -530, -200);
                iAvatar.gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
                iAvatar.gameObject.transform.localScale = new Vector3(600, 650, 500);
                break;
        }
        
    }

    /// <summary>
    /// Called by name from the UIButtonMessage set up in Awake.
    /// </summary>
    private void NextBtnEvent()
    {
        mIsNext = true;
    }

    private IEnumerator Reset()
    {
        yield return StartCoroutine(InitScheduling());
        yield return StartCoroutine(Play());
    }

    private void Walk(SangoAvatar iAvatar)
    {
        iAvatar.transform.position = new Vector3(iAvatar.transform.position.x, iAvatar.transform.position.y, 3.972759f);
        TweenPosition.Begin(iAvatar.gameObject, 1.2f, new Vector3(iAvatar.transform.position.x, iAvatar.transform.position.y, 5.746893f));
    }

    /// <summary>
    /// Has the same effect as the debug Skip button: PlayPlot stops at its next check.
    /// </summary>
    public void Skip()
    {
        mIsSkip = true;
    }
}

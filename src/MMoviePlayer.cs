/*
 * Holds movie playback state for callers to poll. OnFinish and Skip set mIsFinished to true, and
 * nothing here sets it back to false; while CSystem.sDebugFlag is set, an on-screen button also
 * calls Skip.
 */
using System.Collections;

using UnityEngine;

public class MMoviePlayer : MonoBehaviour
{
    //=================================================================
    // 変数
    //=================================================================
    public static MMoviePlayer Self;
    /// <summary>
    /// Static, so one value is shared by every instance and outlives any one of them.
    /// </summary>
    public static bool mPlayed = false;
    public bool mIsFinished = false;
    public bool mNeedPlay = false;
    public bool mNeedSound = false;
    public string mMovieName;

    //=================================================================
    // 初期化・解放
    //=================================================================
    public IEnumerator InitBefore()
    {
        yield break;
    }
    public IEnumerator InitAfter()
    {
        yield break;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void InitMovie()
    {
    }

    //=================================================================
    // 動画再生
    //=================================================================
    public IEnumerator Play()
    {
        yield break;
    }
    /// <summary>
    /// 開始時に呼ばれる
    /// </summary>
    public void OnStartPlaying()
    {
    }

    //=================================================================
    // イベント
    //=================================================================
    /// <summary>
    /// 終了イベント
    /// </summary>
    public void OnFinish()
    {
        mIsFinished = true;
    }

    public IEnumerator Free()
    {
        yield break;
    }

    /// <summary>
    /// スキップ
    /// </summary>
    public void Skip()
    {
        mIsFinished = true;
    }

    void OnGUI()
    {
        // OnGUI can run several times per frame, but GUI.Button returns true only for the click
        // event, so one click calls Skip once; the button is 50 by 30 at x 220, y 10.
        if (CSystem.sDebugFlag && GUI.Button(new Rect(220, 10, 50, 30), "Skip"))
        {
            Skip();
        }
    }
}

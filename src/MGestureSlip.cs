/*
 * Turns touch drags into movement callbacks and, after the finger lifts, into a fading glide.
 * OnTouchMove reports each drag delta and records its speed in units per second. OnTouchUp or
 * OnTouchOver turns that speed into a starting glide, and Update reports a shrinking movement
 * every frame until it reaches zero. OnTouchDown clears the glide state, so a new touch stops any
 * glide.
 */
using UnityEngine;
using System;

public class MGestureSlip : MonoBehaviour
{
    public delegate void TVecotr2Evt(Vector2 iValue);

    public TVecotr2Evt mOnMove;
    public float mSlowTime = 1.3f;
    private Vector2 mOldPos;
    private float mOldTime;

    /// <summary>
    /// Latest drag speed in units per second, measured in OnTouchMove.
    /// </summary>
    private Vector2 mSpeedRate;
    //滑動加速度
    private Vector2 mNowSRate;

    //搖桿拉動後最大移動移動速度
    private Vector2 mMaxSRate;
    private float mAddTimer1;
    private float mAddTimer2;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (mOnMove == null)
            return;

        // During a drag mNowSRate is zero, so each frame reports a zero vector.
        Vector2 tMove = Vector2.zero;

        tMove.x = SpeedRateCount(mMaxSRate.x, mNowSRate.x, ref mAddTimer1);
        tMove.y = SpeedRateCount(mMaxSRate.y, mNowSRate.y, ref mAddTimer2);

        mOnMove(tMove);
    }

    void OnTouchDown(Vector2 iPos)
    {
        mNowSRate = new Vector2(0, 0);
        mSpeedRate = new Vector2(0, 0);
        mAddTimer1 = 0;
        mAddTimer2 = 0;
        mOldPos = iPos;
        mOldTime = Time.time;

    }

    void OnTouchMove(Vector2 iPos)
    {
        Vector2 tMove = iPos - mOldPos;
        if (mOnMove != null)
            mOnMove(tMove);

        // A move in the same frame as the last event has no elapsed time and keeps the speed it had.
        float tTime = Time.time - mOldTime;
        if (tTime > 0)
        {
            mSpeedRate.x = (tMove.x) / tTime;
            mSpeedRate.y = (tMove.y) / tTime;
        }

        mOldTime = Time.time;

        mOldPos = iPos;
    }

    void OnTouchUp(Vector2 iPos)
    {
        // mMaxSRate is the speed scaled by mSlowTime^0.1; with 1.3 and a speed of 100 it is about
        // 102.7, and the glide falls to 0 as the timer reaches mSlowTime.
        mNowSRate = mSpeedRate;
        mMaxSRate.x = (float)(Math.Pow(mSlowTime, 0.1f) * mSpeedRate.x);
        mMaxSRate.y = (float)(Math.Pow(mSlowTime, 0.1f) * mSpeedRate.y);
    }

    void OnTouchOver(Vector2 iPos)
    {
        mNowSRate = mSpeedRate;
        mMaxSRate.x = (float)(Math.Pow(mSlowTime, 0.1f) * mSpeedRate.x);
        mMaxSRate.y = (float)(Math.Pow(mSlowTime, 0.1f) * mSpeedRate.y);
    }

    /// <summary>
    /// Returns iMaxRate minus iAddTimer^0.1 times the speed, with the timer capped at mSlowTime.
    /// With mSlowTime 1.3, speed 100 and a timer of 0.5, this gives 102.7 − 93.3 ≈ 9.4. At the cap
    /// the two terms are equal, so the glide settles at 0.
    /// </summary>
    float SpeedRateCount(float iMaxRate, float iSpeedRate, ref float iAddTimer)
    {

        if (iSpeedRate == 0)
            return 0;

        iAddTimer += Time.deltaTime;

        if (iAddTimer > mSlowTime)
            iAddTimer = mSlowTime;

        return iMaxRate - (float)(Math.Pow(iAddTimer, 0.1f) * iSpeedRate);
    }

}

using System.Collections;
using UnityEngine;

/// <summary>
/// PVP challenge timing: the cool-down left before the next challenge (mCDSecond, counted down once a
/// second) and the challenges left today.
/// </summary>
public static class TPVPTime
{
	// Free PVP challenges a day (src gives no number); each pack bought lowers mChallengeNum by 5.
	public const int cDayChallengeNum = 5;

	public static float mCDSecond;
	private static bool sCounting;

	public static int GetChallengeNum()
	{
		return Mathf.Max(0, cDayChallengeNum - GManData.mChallengeNum);
	}

	/// <summary>
	/// Starts the cool-down at iSecond; a count already running goes on with the new value.
	/// </summary>
	public static void StartCD(int iSecond)
	{
		mCDSecond = iSecond;
		if (!sCounting && mCDSecond > 0)
			MGameSys.DoStartCoroutine(CountDown());
	}

	private static IEnumerator CountDown()
	{
		sCounting = true;
		while (mCDSecond > 0)
		{
			yield return new WaitForSeconds(1f);
			mCDSecond = System.Math.Max(0f, mCDSecond - 1f);
		}
		sCounting = false;
	}
}

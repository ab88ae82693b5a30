using System.Collections;
using UnityEngine;

/// <summary>
/// Cross-server PVP timing: the cool-down left before the next challenge (mCDSecond, counted down once a
/// second and shown on the screen; mCDTimeIsZero is set when it runs out) and the challenges left today.
/// </summary>
public static class TCrossServerPVPTime
{
	// Free cross-server challenges a day (src gives no number); DSPVP.CHN counts those used, less those bought.
	public const int cDayChallengeNum = 5;

	public static float mCDSecond;
	public static bool mCDTimeIsZero;
	private static bool sCounting;

	public static int GetChallengeNum()
	{
		return Mathf.Max(0, cDayChallengeNum - GManData.mPlayer.DSPVP.CHN);
	}

	/// <summary>
	/// Starts the cool-down at iSecond; a count already running goes on with the new value.
	/// </summary>
	public static void StartCD(int iSecond)
	{
		mCDSecond = iSecond;
		mCDTimeIsZero = iSecond <= 0;
		if (!sCounting)
			MGameSys.DoStartCoroutine(CountDown());
	}

	private static IEnumerator CountDown()
	{
		sCounting = true;
		while (mCDSecond > 0)
		{
			ShowCD();
			yield return new WaitForSeconds(1f);
			mCDSecond = System.Math.Max(0f, mCDSecond - 1f);
		}
		mCDTimeIsZero = true;
		ShowCD();
		sCounting = false;
	}

	private static void ShowCD()
	{
		if (TCrossServerPVPManager.Self != null && TCrossServerPVPManager.Self.mUI != null)
			TCrossServerPVPManager.Self.mUI.SetCDTime((int)mCDSecond);
	}
}

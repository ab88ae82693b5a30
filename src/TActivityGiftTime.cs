using System.Collections;
using UnityEngine;

/// <summary>
/// The countdown of the teacher page's award (MNoviceTeachUI): which award the page offers (GetAwardMode), the
/// seconds left until it can be claimed (mSecond, counted down once a second; bTimeZero while it is 0), and
/// the page's text, redrawn every second through SetAwardText while the count runs.
/// </summary>
public static class TActivityGiftTime
{
	// Bit of KeepData.EverMark set once the player has been paid for rating the game (GMsgGiftBouns).
	public const int cEvaluateMark = 5;

	public static bool bTimeZero;
	// The page's text is final (cleared when the page closes, so the next opening rebuilds it).
	public static bool bSetContentFinish;
	// Server time, in hours of the day, at which the rating prompt was opened.
	public static float mActTime;
	// The limited activity's gift that is claimed next.
	public static eActivityEvent mActivityEvent;
	// Both limited activity gifts are claimed (GMsgGiftBouns).
	public static bool sActivityOver;

	private static int sSecond;
	private static bool sTicking;

	/// <summary>
	/// Seconds left; setting it (re)starts the count, and 0 means the award can be claimed now.
	/// </summary>
	public static int mSecond
	{
		get { return sSecond; }
		set
		{
			sSecond = Mathf.Max(0, value);
			bTimeZero = sSecond == 0;
			if (!sTicking)
			{
				sTicking = true;
				MGameSys.DoStartCoroutine(Tick());
			}
		}
	}

	/// <summary>
	/// The award offered: the timed login gifts while any is left (LoginGiftMark), then the limited activity's
	/// two gifts, then the one-time reward for rating the game, then none. The first call starts the count from
	/// the player record: the next login gift comes LoginMin minutes after the last one was claimed.
	/// </summary>
	public static eAwardMode GetAwardMode()
	{
		if (!sTicking)
			mSecond = LoginGiftSecondLeft();
		if (GManData.mPlayer.KeepData.LoginGiftMark != 0)
			return eAwardMode.OnLine;
		if (!sActivityOver)
			return eAwardMode.LimitActivity;
		if (!GMark.Is(GManData.mPlayer.KeepData.EverMark, cEvaluateMark))
			return eAwardMode.Evaluate;
		return eAwardMode.None;
	}

	private static int LoginGiftSecondLeft()
	{
		for (int i = 0; i < MNoviceTeachUI.mLoginGift.Length; i++)
		{
			if (!GMark.Is(GManData.mPlayer.KeepData.LoginGiftMark, i))
				continue;
			int aWait = MNoviceTeachUI.mLoginGift[i].LoginMin * 60;
			double aPassed = (GManData.mSeverTime.DotNETDateTime - GManData.mPlayer.LoginGiftTime.DotNETDateTime).TotalSeconds;
			return (int)System.Math.Max(0, System.Math.Min(aWait, aWait - aPassed));
		}
		return 0;
	}

	private static IEnumerator Tick()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			if (sSecond > 0)
				sSecond--;
			if (sSecond == 0)
				bTimeZero = true;
			if (TNoviceTeachManager.Self != null && TNoviceTeachManager.Self.mUI != null)
				TNoviceTeachManager.Self.mUI.SetAwardText((byte)Mathf.Min(sSecond / 60, 255), (byte)(sSecond % 60));
		}
	}
}

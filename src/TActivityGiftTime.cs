using System.Collections;
using UnityEngine;

/// <summary>
/// The countdown of the teacher page's award (MNoviceTeachUI): which award the page offers (GetAwardMode), the
/// seconds left until it can be claimed (mSecond, counted down once a second; bTimeZero while it is 0), and
/// the page's text, redrawn every second through SetAwardText while the count runs; and the page's coming down
/// in the lobby.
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
	/// The lobby is ready (MMapChanSys.LoginToLobbyFinish): the count starts again from the player record, the
	/// teacher page is built anew for the player who came in, and it slides down over the menu, whose button
	/// words are hidden and whose touches are masked until the page is touched away (MNoviceTeachUI).
	/// </summary>
	public static IEnumerator ShowAwardPage()
	{
		mSecond = LoginGiftSecondLeft();
		bSetContentFinish = false;
		yield return MGameSys.DoStartCoroutine(TNoviceTeachManager.Free());
		yield return MGameSys.DoStartCoroutine(TNoviceTeachManager.Init());
		if (TMainUIManger.Self == null)
			yield break; // the lobby was left while the page was built
		for (int i = 0; i < MMainUI.mWordAy.Length; i++)
			MMainUI.mWordAy[i].gameObject.SetActive(false);
		TMainUIManger.Self.mUI.mActMaskBox.enabled = true;
		yield return MGameSys.DoStartCoroutine(TNoviceTeachManager.Self.mUI.ShowNoviceTeach());
	}

	/// <summary>
	/// The award offered: the timed login gifts while any is left (LoginGiftMark), then the limited activity's
	/// two gifts, then the one-time reward for rating the game, then none.
	/// </summary>
	public static eAwardMode GetAwardMode()
	{
		if (GManData.mPlayer.KeepData.LoginGiftMark != 0)
			return eAwardMode.OnLine;
		if (!sActivityOver)
			return eAwardMode.LimitActivity;
		if (!GMark.Is(GManData.mPlayer.KeepData.EverMark, cEvaluateMark))
			return eAwardMode.Evaluate;
		return eAwardMode.None;
	}

	// The next login gift comes LoginMin minutes after the last one was claimed (LoginGiftTime), by the server's clock.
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
			// Redrawn while the page is up over the lobby's menu: ShowAwardPage masks the menu, the page's close unmasks it.
			MMainUI aMenu = TMainUIManger.Self != null ? TMainUIManger.Self.mUI : null;
			if (aMenu != null && aMenu.mActMaskBox != null && aMenu.mActMaskBox.enabled)
				TNoviceTeachManager.Self.mUI.SetAwardText((byte)Mathf.Min(sSecond / 60, 255), (byte)(sSecond % 60));
		}
	}
}

using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Guild boss timing: the boss's status and the seconds left in it (from the server's guild boss state), and
/// the player's attack cool-down (mCDTime, 60 s after each hit, MGuildBossUI.CDStart). Both count down every
/// frame and are shown on the guild boss screen while it exists.
/// </summary>
public static class TGuildBossTime
{
	public enum eBossStatus
	{
		Wait,
		Start,
		End,
	}

	public static eBossStatus BossStatus = eBossStatus.Wait;
	public static float mCDTime;

	// Time.realtimeSinceStartup at which the status's time runs out.
	private static float sStatusEndTime;
	private static bool sCounting;

	public static bool IsCDTimeZero
	{
		get { return mCDTime <= 0f; }
	}

	/// <summary>
	/// The server's status and the seconds left in it; starts the count the first time.
	/// </summary>
	public static void SetStatus(eBossStatus iStatus, uint iSecond)
	{
		BossStatus = iStatus;
		sStatusEndTime = Time.realtimeSinceStartup + iSecond;
		if (!sCounting)
		{
			sCounting = true;
			MGameSys.DoStartCoroutine(CountDown());
		}
	}

	private static IEnumerator CountDown()
	{
		while (true)
		{
			yield return null;
			mCDTime = Math.Max(0f, mCDTime - Time.deltaTime);
			float aLeft = Math.Max(0f, sStatusEndTime - Time.realtimeSinceStartup);
			// The fight ends when its time is up.
			if (aLeft <= 0f && BossStatus == eBossStatus.Start)
				BossStatus = eBossStatus.End;
			if (MGuildBossUI.Self == null)
				continue;
			MGuildBossUI.Self.SetTimeText(mCDTime);
			MGuildBossUI.Self.SetActivityTime(new DateTime(0L).AddSeconds(aLeft).ToString("HH:mm:ss"));
			MGuildBossUI.Self.SetButton(BossStatus == eBossStatus.Start);
		}
	}
}

// Stand-in for Prime31's Etcetera (Android) review prompt: no dialog; the player rates only when a test has set sTestRate.
using System;

public static class EtceteraAndroidManager
{
	public static event Action askForReviewWillOpenMarketEvent;

	internal static void WillOpenMarket() { if (askForReviewWillOpenMarketEvent != null) askForReviewWillOpenMarketEvent(); }
}

public static class EtceteraAndroid
{
	// Set only by a test's own call: the player picks "rate" in the prompt.
	public static bool sTestRate;

	// True once the player has rated: the prompt is not shown again until a reset.
	static bool sRated;

	public static void resetAskForReview()
	{
		sRated = false;
	}

	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		if (sRated || !sTestRate)
			return; // shown and put off ("later")
		sRated = true;
		EtceteraAndroidManager.WillOpenMarket();
	}
}

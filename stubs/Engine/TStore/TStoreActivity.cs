// Stand-in for the T-store billing plug-in's methods on the activity: there is no T-store, so nothing is bought: a
// payment or purchase-history request is refused with the plug-in's failure code, and no PurchaseComplete follows.
using UnityEngine;

[JavaClass("com.unity3d.player.UnityPlayer.currentActivity")]
internal static class TStoreActivity
{
	const int cFailed = -1;

	public static int PaymentRequest(string iAppID, string iProductID)
	{
		return cFailed;
	}

	public static int CommandRequest(string iAppID, string iProductID, string iCommand, int iOption)
	{
		return cFailed;
	}
}

// Stand-in for the SuperTS (Alipay) plug-in's methods on the activity: there is no Alipay service, so a payment is
// cancelled: Alipay's user-cancel answer "6001|cancel" goes to FragmentPayResultCallBack of the plug-in's object,
// SuperTSPlugin.
using com.unity3d.player;
using UnityEngine;

[JavaClass("com.unity3d.player.UnityPlayer.currentActivity")]
internal static class SuperTSActivity
{
	public static void sendFragmentPayInfo(string iTitle, string iDetail, string iPrice, string iExtendInfo, string iNotifyUrl)
	{
		UnityPlayer.UnitySendMessage("SuperTSPlugin", "FragmentPayResultCallBack", "6001|cancel");
	}
}

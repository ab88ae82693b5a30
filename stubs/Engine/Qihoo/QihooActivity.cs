// Stand-in for the Qihoo 360 SDK's pay methods on the activity (unityCallSdkFixedPay, unityCallSdkNotFixedPay): there
// is no 360 account service, so a payment is cancelled: the FixPay or NotFixPay callback, with the SDK's cancel code,
// goes to OnQihooGameSdkCallback of the object QiHooSDK (whose QihooCallback reads it).
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

[JavaClass("com.unity3d.player.UnityPlayer.currentActivity")]
internal static class QihooActivity
{
	const string cCancel = "{\"error_code\":-1,\"error_msg\":\"cancel\"}";

	public static void unityCallSdkFixedPay(string iAppUserID, string iProductID, int iCount, int iPrice, string iName, byte iKind, string iServerID, string iDBID)
	{
		Answer("FixPay");
	}

	public static void unityCallSdkNotFixedPay()
	{
		Answer("NotFixPay");
	}

	static void Answer(string iType)
	{
		var aJson = new Dictionary<string, string> { { "callbackType", iType }, { "data", cCancel } };
		UnityPlayer.UnitySendMessage("QiHooSDK", "OnQihooGameSdkCallback", LitJson.JsonMapper.ToJson(aJson));
	}
}

// Stand-in for the MyCard payment SDK's Java class (tw.com.mycard.paymentsdk.unity.MyCardSDK): there is no MyCard
// service, so a payment it starts is cancelled: PayCancel goes to the object the game named, with the SDK's result.
using com.unity3d.player;
using UnityEngine;

[JavaClass("tw.com.mycard.paymentsdk.unity.MyCardSDK")]
internal static class MyCardSDK
{
	public static void StartPayment(string iObjName, string iAuthCode)
	{
		UnityPlayer.UnitySendMessage(iObjName, "PayCancel", "{\"ReturnCode\":\"-1\",\"PayResult\":\"0\"}");
	}
}

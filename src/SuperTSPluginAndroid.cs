using UnityEngine;

public class SuperTSPluginAndroid : Object
{
#if UNITY_ANDROID
	public const string mH5Url		= "http://m.taobao.com";
	public const string PartnerID	= "<ALIPAY_PARTNER_ID>";
	public const string SellerID	= "payment@seller.example";

	// RSA Private key is PKCS_8 format. If the SDK Dialog is show "SIGN_ERROR", pleae check the format.
	public const string RSA_PRIVATE = "<RSA_PRIVATE_KEY>";
	public const string RSA_PUBLIC = "";

	private static readonly string sUnityPlayerClassName = "com.unity3d.player.UnityPlayer";
	private static readonly string sUnityPlayerActivityName = "currentActivity";
	private static AndroidJavaObject activityContext;

	public static void StartContext ()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;

		if (activityContext == null) {
			AndroidJavaClass jc = new AndroidJavaClass(sUnityPlayerClassName);
			activityContext = jc.GetStatic<AndroidJavaObject>(sUnityPlayerActivityName);		
		}
	}

	public static void FragmentPayInfo(string iTitle, string iDeatil, string iPrice, string iExtendInfo, string iNotifyUrl)
	{
		if (Application.platform != RuntimePlatform.Android)
			return;

		StartContext();
		activityContext.Call("sendFragmentPayInfo", iTitle, iDeatil, iPrice, iExtendInfo, iNotifyUrl);
	}

	public static void FragmentSetOtherInfo()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;

		StartContext();
		activityContext.Call("sendFragmentSetOtherInfo",mH5Url,PartnerID,SellerID,RSA_PRIVATE,string.Empty);
	}

	public static void FragmentGetOtherInfo()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;

		StartContext();
		activityContext.Call("sendFragmentGetOtherInfo");
	}
#endif
}

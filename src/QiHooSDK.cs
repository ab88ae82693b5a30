/*
 * Forwards SDK requests from C# to methods on the current Android activity, by name, through
 * Unity's Java bridge. Awake also creates the QihooCallback component that handles SDK callback
 * messages.
 */
using UnityEngine;

public class QiHooSDK : MonoBehaviour
{
	public static QihooCallback	mCallbacks;

	private void Awake()
	{
		// mCallbacks is static, so only the first QiHooSDK to wake adds a QihooCallback, and later
		// instances reuse it.
		if( mCallbacks == null )
			mCallbacks = gameObject.AddComponent<QihooCallback>();
	}

	public static void login()
	{
		callAndroidJava( "unityCallSdkLogin" );
	}

	public static void switchAccount()
	{
		callAndroidJava( "unityCallSdkSwitchAccount" );
	}

	public static void fixedPay( string appUserId, string ProductId, int Count, int Price, string Name, byte Kind, string serverId, string dbId )
	{
		callAndroidJava( "unityCallSdkFixedPay", appUserId, ProductId, Count, Price, Name, Kind, serverId, dbId );
	}

	public static void notFixedPay()
	{
		callAndroidJava( "unityCallSdkNotFixedPay" );
	}

	public static void openBBS()
	{
		callAndroidJava( "unityCallSdkBBS" );
	}

	public static void realNameRegister()
	{
		callAndroidJava( "unityCallSdkRealNameRegister" );
	}

	public static void antiAddictionQuery()
	{
		callAndroidJava( "unityCallSdkAntiAddictionQuery" );
	}

	public static void sdkQuit()
	{
		callAndroidJava( "unityCallSdkQuit" );
	}

	public static void recvUserInfo( string data )
	{
		callAndroidJava( "unityCallSdkRecvUserInfo", data );
	}

	public static void callAndroidJava( string methodName, params object[] args )
	{
		AndroidJavaClass aPlayerClass = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		AndroidJavaObject aActivity = aPlayerClass.GetStatic<AndroidJavaObject>( "currentActivity" );
		// Call resolves the Java method by its name and the types of the boxed arguments, so the
		// activity must declare a matching signature. fixedPay's eight values are passed in order.
		aActivity.Call( methodName, args );
		Debug.Log( methodName + " Called" );
	}
}

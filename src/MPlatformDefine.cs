using UnityEngine;

/// <summary>
/// The device the game runs on, from the player's platform: Android, iOS (whose model the player does not
/// report) or a desktop.
/// </summary>
public static class MPlatformDefine
{
	public static ePlatform mPlatform
	{
		get
		{
			if (Application.platform == RuntimePlatform.Android)
				return ePlatform.Android;
			if (Application.platform == RuntimePlatform.IPhonePlayer)
				return ePlatform.IOS;
			return ePlatform.PC;
		}
	}
}

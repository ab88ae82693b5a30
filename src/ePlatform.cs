/// <summary>
/// The device kinds the game tells apart (MPlatformDefine.mPlatform).
/// </summary>
public enum ePlatform
{
	PC,
	Android,
	IOS,
	iPhone5,
	iphone5C,
	iphone5S,
	iPadUnknow,
}

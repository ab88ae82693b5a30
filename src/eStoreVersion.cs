/// <summary>
/// Which store edition the Android build sells through (CSystem.AndroidCash); it picks the card-point
/// exchange column of TMyCardData and TDragonCardData.
/// </summary>
public enum eStoreVersion
{
	AndroidDebug,
	AndroidTW,
	AndroidHK,
}

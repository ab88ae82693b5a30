using System.Collections;
using UnityEngine;

/// <summary>
/// Fight constants.
/// </summary>
public static class PuzzleConst
{
	/// <summary>
	/// The model LoadRoom loaded last (the package's prefab of its name); the caller builds it and clears this.
	/// </summary>
	public static GameObject mBundleRoom;

	/// <summary>
	/// Loads the model package iBundle into mBundleRoom (left as it was when the package is missing).
	/// </summary>
	public static IEnumerator LoadRoom(string iBundle)
	{
		BundleInfoType aInfo = new BundleInfoType(iBundle);
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(aInfo, iAssets => KeepRoom(iAssets, iBundle)));
		GAssetDLoad.FreeBundle(aInfo);
	}

	private static IEnumerator KeepRoom(Object[] iAssets, string iName)
	{
		mBundleRoom = iAssets.Load(iName, typeof(GameObject)) as GameObject;
		yield break;
	}

	/// <summary>
	/// Stat multiplier of a locked equipment item.
	/// </summary>
	public const float FlashCardTimes = 1.5f;

	/// <summary>
	/// Game time at which the stage-clear cooldown ends.
	/// </summary>
	public static float ClearStageTime;

	/// <summary>
	/// The stage auto-cleared by the coming battle, which plays itself (0 = none): set by the war confirm's
	/// auto-clear of a passed main-story or event stage, cleared by its start button.
	/// </summary>
	public static int PvEAutoClearStage;

	/// <summary>
	/// A round sweep waits for the team change to finish; BuyNormalWarClearRound keeps its round count.
	/// </summary>
	public static bool BuyNormalWarClear;
	public static byte BuyNormalWarClearRound;

	/// <summary>
	/// Whether the stage-clear cooldown was bought for the coming sweep; the war confirm clears it each time it
	/// lays out its buttons.
	/// </summary>
	public static bool VipBuyClearStage;

	/// <summary>
	/// Siege PvE: the coming battle is the automatic stage push (no ally), which plays itself.
	/// </summary>
	public static bool SiegePvEAuto;

	/// <summary>
	/// Siege PvE: the coming battle is the automatic siege with the ally.
	/// </summary>
	public static bool SiegePvEAutoWithFriend;

	/// <summary>
	/// Lowest player level for the automatic stage push.
	/// </summary>
	public const int LvAutoSinglePvE = 20;

	/// <summary>
	/// Whether the lobby shows the server's weather (TParticleMgr), from the setting WeatherOpen.
	/// </summary>
	public static bool IsWeatherOpen = CSystem.Setting("WeatherOpen") == "true";

	/// <summary>
	/// Most combos the combo counter (TotalCombo) shows.
	/// </summary>
	public const int MaxCombo = 99;
}

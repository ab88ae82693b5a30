/// <summary>
/// Fight constants.
/// </summary>
public static class PuzzleConst
{
	/// <summary>
	/// Stat multiplier of a locked equipment item.
	/// </summary>
	public const float FlashCardTimes = 1.5f;

	/// <summary>
	/// Game time at which the stage-clear cooldown ends.
	/// </summary>
	public static float ClearStageTime;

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
}

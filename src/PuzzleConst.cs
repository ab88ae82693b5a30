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
}

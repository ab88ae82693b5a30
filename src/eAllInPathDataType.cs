/// <summary>
/// 編隊法會的資料
/// </summary>
public enum eAllInPathDataType
{
    /// <summary>
    /// Three dealer paths for three, four and five units, then one for the player.
    /// </summary>
    DealerThreePath,            // 莊家的3隻路徑
    DealerFourPath,             // 莊家的4隻路徑
    DealerFivePath,             // 莊家的5隻路徑
    PlayerPath                  // 玩家的路徑
}

/*
功能:
    UI畫面過濾器模式
 */

public enum eFilterUIMode
{
    /// <summary>
    /// Explicit values 0 to 4 match the filter mode codes.
    /// </summary>
    Soldier = 0,
    Equip = 1,
    Member = 2,
    Contribution = 3,  //貢獻度
    Group = 4,  //公會類型 1:コミューン 2:スーパーコミューン 3:ネットワーカー
}

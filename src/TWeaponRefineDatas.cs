//資料結構 : 我方裝備強化資料表
public struct TWeaponRefineDatas
{
    /// <summary>
    /// Refine rows are ordered by refine level.
    /// </summary>
    public int[] maxLevels; //Size = c_MaxMSoldierWareSell
    public TWeaponRefineStatusAdd[] data; //Size = c_weapon強化資料(依強化等級排序)
}

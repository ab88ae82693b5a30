/// <summary>
/// 按下上一步或下一步要去的地方
/// </summary>
public enum eBackPath
{
    /// <summary>
    /// Where the back or next button leads.
    /// </summary>
    SoldierList,        // 我的部隊
    ToolList            // 道具列表
}

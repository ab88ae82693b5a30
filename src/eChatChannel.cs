public enum eChatChannel
{
    /// <summary>
    /// Values are explicit and skip 2 and 5; changing them breaks matching with the server.
    /// </summary>
    World = 0,      // 世界
    Guild = 1,      // 公會
    Private = 3,    // 私人
    /// <summary>
    /// Per the existing comment, System and Group only arrive from the server.
    /// </summary>
    System = 4,     // 系統(SC_ChatMsg單向(只有Server to Client))
    Group = 6,      // 全服(SC_ChatMsg單向(只有Server to Client))
}

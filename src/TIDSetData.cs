/// <summary>
/// Account settings: local and current account and code strings, plus AccountAy and CodeAy arrays
/// and an Idx int.
/// </summary>
public struct TIDSetData
{
    public string LocalAcount;  // 本地端設定的帳號
    public string LocalCode;    // 本地端設定的密碼
    public string NowAcount;    // 目前設定的帳號
    public string NowCode;      // 目前設定的密碼
    public string[] AccountAy;
    public string[] CodeAy;
    public int Idx;
}

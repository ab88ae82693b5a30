/// <summary>
/// 訊息種類
/// </summary>
public enum eBoxType
{    
    TwoBtn,
    OnlyBtn,
    NoBtn,
    ThreeBtn,
    /// <summary>
    /// Set explicitly to 16, so it cannot collide with the values of new entries added above it.
    /// </summary>
    Lines = 16, //閃爍多行文字(需指定該行文字依句子字數閃爍次數要一樣，請見TextMgr的SetFlashText)
}

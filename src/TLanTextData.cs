/// <summary>
/// Maps an ID to one UI text string from the language file.
/// </summary>
public struct TLanTextData
{
    public int ID;                  // 編號
    public string UIText;           // 語言檔的UI文字
}

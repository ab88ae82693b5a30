/// <summary>
/// One text row with a string per language.
/// </summary>
public struct TUITextData
{
    public int ID;                  // 編號
    public string UIText_TW;        // 台灣語言檔CSV的值
    public string UIText_EN;        // 英文語言檔CSV的值
    public string UIText_SC;        // 大陸簡體語言檔CSV的值
    public string UIText_JP;        // 日文語言檔CSV的值
    public string UIText_KR;        // 韓文語言檔CSV的值
}

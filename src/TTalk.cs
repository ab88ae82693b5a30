using System;

/// <summary>
/// A script is an id, a title and its ordered lines of dialogue.
/// </summary>
[Serializable]
public struct TTalk
{
    public Int32 ID;            // 劇本編號
    public String Title;        // 劇本名稱
    public TSpeak[] Speak;      // 對話 Size = c_MaxS_Talk
}

using System;

/// <summary>
/// The two bools say whether each video has sound.
/// </summary>
public struct TMovieData
{
    public Int32 WarID;         // 地圖 關卡編號
    public String Before;       // 戰鬥畫面開始之前的劇情影片
    public bool BeforeSound;    // 影片有沒有聲音
    public String After;        // 戰鬥畫面勝利之後的劇情影片
    public bool AfterSound;     // 影片有沒有聲音
}

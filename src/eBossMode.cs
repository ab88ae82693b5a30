public enum eBossMode
{
    /// <summary>
    /// The lowercase end value marks the last entry.
    /// </summary>
    OpenStage,  //被打敗後開啟按鈕只開啟過關獎勵訊息
    StartFight, //由於常常切換場景等待下一次打擊的流程 
    end 
}

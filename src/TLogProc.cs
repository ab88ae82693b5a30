/// <summary>
/// Callback that receives one piece of log text.
/// </summary>
public delegate void TLogProc(string text);

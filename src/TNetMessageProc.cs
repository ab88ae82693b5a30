/// <summary>
/// Handler for one network message; ref passes the TNetMsg without copying it and lets the handler
/// change it.
/// </summary>
public delegate void TNetMessageProc(ref TNetMsg Msg);

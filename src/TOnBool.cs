/// <summary>
/// Callback taking one bool.
/// </summary>
public delegate void TOnBool(bool iValue);

/// <summary>
/// UniWebView Orientation. Use this enumeration to angle set to the supported interface orientations.
/// </summary>
public enum UniWebViewOrientation
{
    /// <summary>
    /// Two orientations; the ordinal values are 0 and 1.
    /// </summary>
    Portrait,       // Portrait.
    LandScape       // Landscape.
}

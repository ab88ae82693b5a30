using UnityEngine;

/// <summary>
/// General tools.
/// </summary>
public static class GTools {
    // Instantiates the bundle's GameObject iAsset and names the clone iName (as Extension.Build).
    public static GameObject Build(Object[] iBundle, string iAsset, string iName) {
        return Extension.Build(iBundle, iAsset, iName);
    }
}

using UnityEngine;

/// <summary>
/// Builds objects from the Resources prefabs and clones scene objects.
/// </summary>
public static class GBuild {
    // Instantiates Resources/iPath and names it iName, else the prefab's name; null when missing.
    public static GameObject BuildPrefab(string iPath, string iName = null) {
        GameObject aSrc = Resources.Load(iPath, typeof(GameObject)) as GameObject;
        if (aSrc == null) {
            Debug.Log("GBuild.BuildPrefab: no prefab " + iPath);
            return null;
        }
        GameObject aObj = (GameObject)Object.Instantiate(aSrc);
        aObj.name = string.IsNullOrEmpty(iName) ? aSrc.name : iName;
        return aObj;
    }

    // Builds the prefab and adds the script T to it.
    public static T BuildPrefab<T>(string iPath, string iName) where T : Component {
        GameObject aObj = BuildPrefab(iPath, iName);
        return aObj == null ? null : aObj.AddComponent<T>();
    }

    // Builds the prefab and returns its component T.
    public static T GetBuildPrefab<T>(string iPath, string iName) where T : Component {
        GameObject aObj = BuildPrefab(iPath, iName);
        return aObj == null ? null : aObj.GetComponent<T>();
    }

    // A clone of iSrc; the caller parents it.
    public static GameObject BuildGameObject(GameObject iSrc) {
        return (GameObject)Object.Instantiate(iSrc);
    }
}

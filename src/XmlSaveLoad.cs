/*
 * Turns T into XML text and back with XmlSerializer, and stores that text in files or under
 * PlayerPrefs keys. Every load goes through FromText and every save through ToText, so they all
 * share the same rules: empty text and parse errors give default(T), and parse errors are logged.
 * A missing file or Resources asset also gives default(T), without a log line, so callers cannot
 * tell a missing save from a broken one.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

/// <summary>
/// Saves and loads T as XML (XmlSerializer), in files or in PlayerPrefs. A relative file name is
/// under Application.persistentDataPath.
/// </summary>
public static class XmlSaveLoad<T> {
    static XmlSerializer sSerializer;

    /// <summary>
    /// With extra types a new serializer is made on every call; without them, the one in
    /// sSerializer is made on first use and reused.
    /// </summary>
    static XmlSerializer Serializer(Type[] iExtraTypes) {
        if (iExtraTypes != null && iExtraTypes.Length > 0)
            return new XmlSerializer(typeof(T), iExtraTypes);
        if (sSerializer == null)
            sSerializer = new XmlSerializer(typeof(T));
        return sSerializer;
    }

    static string FullPath(string iFile) {
        // A rooted path is used as given; "save/a.xml" becomes persistentDataPath/save/a.xml.
        return Path.IsPathRooted(iFile) ? iFile : Path.Combine(Application.persistentDataPath, iFile);
    }

    static T FromText(string iText, Type[] iExtraTypes, string iSource) {
        if (string.IsNullOrEmpty(iText))
            return default(T);
        try {
            using (StringReader aReader = new StringReader(iText.TrimStart('\uFEFF'))) {
                return (T)Serializer(iExtraTypes).Deserialize(aReader);
            }
        }
        catch (Exception aErr) {
            Debug.Log("XmlSaveLoad: cannot read " + iSource + ": " + aErr.Message);
            return default(T);
        }
    }

    static string ToText(T iData) {
        using (StringWriter aWriter = new StringWriter()) {
            Serializer(null).Serialize(aWriter, iData);
            return aWriter.ToString();
        }
    }

    static T LoadFile(string iPath, Type[] iExtraTypes) {
        if (!File.Exists(iPath))
            return default(T);
        return FromText(File.ReadAllText(iPath, Encoding.UTF8), iExtraTypes, iPath);
    }

    // default(T) when the file is missing or unreadable.
    public static T LoadXml(string iFile) {
        return LoadFile(FullPath(iFile), null);
    }

    public static void SaveXML(string iFile, T iData) {
        string aPath = FullPath(iFile);
        string aDir = Path.GetDirectoryName(aPath);
        // Missing folders on the way to the file are created first, so a nested name like
        // "save/a.xml" works on the first save.
        if (!string.IsNullOrEmpty(aDir))
            Directory.CreateDirectory(aDir);
        File.WriteAllText(aPath, ToText(iData), new UTF8Encoding(false));
    }

    public static T LoadXmlFromPlayerPrefs(string iKey) {
        // A missing key gives the empty string, which FromText turns into default(T).
        return FromText(PlayerPrefs.GetString(iKey, string.Empty), null, "PlayerPrefs " + iKey);
    }

    public static void SaveXMLToPlayerPrefs(T iData, string iKey) {
        PlayerPrefs.SetString(iKey, ToText(iData));
        PlayerPrefs.Save();
    }

    // Loads iFolder/iFile; iKind (EXMLKind) picks the base of a relative folder: Temporary is the
    // temporary folder, Persistent the persistent data folder, Resource the Resources TextAsset.
    public static T LoadXmlToPC(string iFolder, string iFile, byte iKind, Type[] iExtraTypes) {
        switch ((EXMLKind)iKind) {
            case EXMLKind.Resource:
                // Resources paths use forward slashes and no extension, so folder "Data" and file
                // "Items.xml" give "Data/Items".
                string aRes = Path.Combine(iFolder, Path.GetFileNameWithoutExtension(iFile)).Replace('\\', '/');
                TextAsset aText = Resources.Load(aRes, typeof(TextAsset)) as TextAsset;
                return aText == null ? default(T) : FromText(aText.text, iExtraTypes, aRes);
            case EXMLKind.Temporary:
                return LoadFile(Path.Combine(Path.GetTempPath(), iFolder, iFile), iExtraTypes);
            // Any kind other than Resource and Temporary, Persistent included, reads from
            // persistentDataPath.
            default:
                return LoadFile(Path.Combine(Application.persistentDataPath, iFolder, iFile), iExtraTypes);
        }
    }
}

/*
 * Extension methods shared by the UI code. They find a child by a path relative to an object,
 * where an empty path means the object itself, and get or add components on it. They also reparent
 * while keeping local placement, pick assets out of a loaded bundle by name and type, and format
 * text for NGUI labels. Component overloads forward to their GameObject twins, and a missing child
 * or asset gives null rather than an exception.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

/// <summary>
/// Shared helpers: child lookup and placement on GameObjects and Components, asset-bundle
/// contents (UnityEngine.Object[]), and string/number formatting for the NGUI labels.
/// </summary>
public static class Extension {
    //---------------------------------------------------------------------------------------------
    // Child lookup and placement. An empty path means the object itself.
    public static Transform FindChild(this GameObject iObj, string iPath) {
        // Transform.Find follows the given path from this transform and returns null when nothing
        // matches it.
        return string.IsNullOrEmpty(iPath) ? iObj.transform : iObj.transform.Find(iPath);
    }

    public static Transform FindChild(this Component iComp, string iPath) {
        return FindChild(iComp.gameObject, iPath);
    }

    // Null when the child is missing.
    public static T GetComponent<T>(this GameObject iObj, string iPath) where T : class {
        Transform aChild = FindChild(iObj, iPath);
        // A missing child returns null before any component lookup runs, so the caller has only
        // one null to check.
        return aChild == null ? null : aChild.GetComponent<T>();
    }

    public static T GetComponent<T>(this Component iComp, string iPath) where T : class {
        return GetComponent<T>(iComp.gameObject, iPath);
    }

    public static T AddComponent<T>(this Component iComp) where T : Component {
        return iComp.gameObject.AddComponent<T>();
    }

    public static T AddComponent<T>(this GameObject iObj, string iPath) where T : Component {
        Transform aChild = FindChild(iObj, iPath);
        // A path that matches nothing is logged and gives null; nothing is added to iObj in its
        // place.
        if (aChild == null) {
            Debug.Log("Extension.AddComponent: no child " + iPath + " under " + iObj.name);
            return null;
        }
        return aChild.gameObject.AddComponent<T>();
    }

    public static T AddComponent<T>(this Component iComp, string iPath) where T : Component {
        return AddComponent<T>(iComp.gameObject, iPath);
    }

    // Parents the child under the receiver, keeping its local placement (as NGUI's AddChild).
    public static void AddChild(this GameObject iParent, GameObject iChild) {
        Transform aT = iChild.transform;
        Vector3 aPos = aT.localPosition, aScale = aT.localScale;
        Quaternion aRot = aT.localRotation;
        // Assigning transform.parent keeps the world placement and rewrites the local values, so
        // the saved local values are put back to keep the child's prefab layout under its new
        // parent.
        aT.parent = iParent.transform;
        aT.localPosition = aPos;
        aT.localRotation = aRot;
        aT.localScale = aScale;
        iChild.layer = iParent.layer;
    }

    public static void AddChild(this Component iParent, GameObject iChild) {
        AddChild(iParent.gameObject, iChild);
    }

    public static void RemoveParent(this Component iComp) {
        iComp.transform.parent = null;
    }

    public static void LocalPostion(this GameObject iObj, Vector3 iPos) {
        iObj.transform.localPosition = iPos;
    }

    public static void LocalPostion(this Component iComp, Vector3 iPos) {
        iComp.transform.localPosition = iPos;
    }

    public static void LocalScale(this GameObject iObj, Vector3 iScale) {
        iObj.transform.localScale = iScale;
    }

    public static void LocalScale(this Component iComp, Vector3 iScale) {
        iComp.transform.localScale = iScale;
    }

    public static Vector3 EulerAngles(this GameObject iObj) {
        return iObj.transform.localEulerAngles;
    }

    public static void EulerAngles(this GameObject iObj, Vector3 iAngles) {
        iObj.transform.localEulerAngles = iAngles;
    }

    //---------------------------------------------------------------------------------------------
    // Asset-bundle contents.
    public static UnityEngine.Object Load(this UnityEngine.Object[] iBundle, string iName, Type iType) {
        if (iBundle != null) {
            foreach (UnityEngine.Object aAsset in iBundle) {
                // The first asset whose name matches exactly and whose type fits wins, so a
                // texture that shares a prefab's name is passed over when a GameObject is asked
                // for.
                if (aAsset != null && aAsset.name == iName && iType.IsInstanceOfType(aAsset))
                    return aAsset;
            }
        }
        Debug.Log("Extension.Load: no " + iType.Name + " named " + iName);
        return null;
    }

    // Deserialises the TextAsset named iAsset; default(T) when it is missing.
    public static T XmlToData<T>(this UnityEngine.Object[] iBundle, string iAsset, Type[] iExtraTypes = null) {
        TextAsset aText = Load(iBundle, iAsset, typeof(TextAsset)) as TextAsset;
        // A missing asset gives default(T), which is null for class types, so callers must check
        // the result.
        if (aText == null)
            return default(T);

        // Extra types let the serialiser read derived classes named in the XML; an empty array is
        // treated like null.
        XmlSerializer aSerializer = iExtraTypes == null || iExtraTypes.Length == 0
            ? new XmlSerializer(typeof(T)) : new XmlSerializer(typeof(T), iExtraTypes);
        using (StringReader aReader = new StringReader(aText.text)) {
            return (T)aSerializer.Deserialize(aReader);
        }
    }

    // Instantiates the GameObject named iAsset and names the clone iName.
    public static GameObject Build(this UnityEngine.Object[] iBundle, string iAsset, string iName) {
        GameObject aSrc = Load(iBundle, iAsset, typeof(GameObject)) as GameObject;
        if (aSrc == null)
            return null;
        GameObject aObj = (GameObject)UnityEngine.Object.Instantiate(aSrc);
        aObj.name = iName;
        return aObj;
    }

    //---------------------------------------------------------------------------------------------
    // Text and numbers.
    const string cDefaultColor = "#FFFFFF";

    // NGUI colour code: "[RRGGBB]text[-]"; an alpha pair ("#RRGGBBAA") is dropped.
    public static string ToHtmlColor(this string iText, string iColor = cDefaultColor) {
        // A null colour falls back to white, every leading '#' is trimmed and anything past six
        // characters is cut: "#FF0000CC" becomes "FF0000", giving "[FF0000]text[-]".
        string aHex = (iColor ?? cDefaultColor).TrimStart('#');
        if (aHex.Length > 6)
            aHex = aHex.Substring(0, 6);
        return "[" + aHex + "]" + iText + "[-]";
    }

    public static string ToHtmlColor(this WideChar16 iText, string iColor = cDefaultColor) {
        return ToHtmlColor(iText.ToString(), iColor);
    }

    // Big5 width: a character above 0x7F takes 2 bytes.
    public static int GetBig5Len(this string iText) {
        int aLen = 0;
        foreach (char aChar in iText)
            aLen += aChar > 0x7F ? 2 : 1;
        return aLen;
    }

    // Breaks the text so that no line is wider than iWidth Big5 bytes. NGUI colour codes take no width.
    public static string ToNewline(this string iText, int iWidth) {
        // Null or empty text and a width of zero or less come back unchanged; the width check also
        // keeps the capacity division below from dividing by zero.
        if (string.IsNullOrEmpty(iText) || iWidth <= 0)
            return iText;
        StringBuilder aOut = new StringBuilder(iText.Length + iText.Length / iWidth + 1);
        int aLine = 0;
        for (int i = 0; i < iText.Length; i++) {
            char aChar = iText[i];
            int aCode = ColorCodeLength(iText, i);
            // A colour code is copied whole and adds no width, so a break never lands inside it; i
            // then jumps to the code's last character and the loop's i++ steps past it.
            if (aCode > 0) {
                aOut.Append(iText, i, aCode);
                i += aCode - 1;
                continue;
            }
            if (aChar == '\n') {
                aOut.Append(aChar);
                aLine = 0;
                continue;
            }
            int aCharLen = aChar > 0x7F ? 2 : 1;
            // aLine > 0 keeps a break off an empty line, so a character wider than iWidth still
            // goes out alone. With width 4 on "ab中文", a and b make 2 and 中 makes 4; 文 would make
            // 6, so the output is "ab中\n文".
            if (aLine > 0 && aLine + aCharLen > iWidth) {
                aOut.Append('\n');
                aLine = 0;
            }
            aOut.Append(aChar);
            aLine += aCharLen;
        }
        return aOut.ToString();
    }

    // Length of the NGUI code "[RRGGBB]" or "[-]" starting at iIdx, else 0.
    static int ColorCodeLength(string iText, int iIdx) {
        // Only "[-]" and '[' plus six hex digits plus ']' count; "[b]" or an eight-digit code is
        // ordinary text that takes width.
        if (iText[iIdx] != '[')
            return 0;
        if (string.CompareOrdinal(iText, iIdx, "[-]", 0, 3) == 0)
            return 3;
        if (iIdx + 7 >= iText.Length || iText[iIdx + 7] != ']')
            return 0;
        for (int i = iIdx + 1; i < iIdx + 7; i++) {
            if (!Uri.IsHexDigit(iText[i]))
                return 0;
        }
        return 8;
    }

    // 0 when the text is not a number.
    public static int ToInt(this string iText) {
        int aValue;
        // Invariant culture with Integer style accepts surrounding white space and a leading sign
        // only; null, "12.5", "1,000" and values beyond the int range all give 0.
        return int.TryParse(iText, NumberStyles.Integer, CultureInfo.InvariantCulture, out aValue) ? aValue : 0;
    }

    public static int ToInt(this float iValue) {
        return (int)iValue;
    }

    // Upper-case hex MD5 of the UTF-8 bytes.
    public static string ToMD5(this string iText) {
        using (MD5 aMD5 = MD5.Create()) {
            // Null text is hashed as an empty string through ToByteArray; the 16 hash bytes give
            // 32 upper-case hex characters.
            byte[] aHash = aMD5.ComputeHash(ToByteArray(iText));
            StringBuilder aOut = new StringBuilder(aHash.Length * 2);
            foreach (byte aByte in aHash)
                aOut.Append(aByte.ToString("X2"));
            return aOut.ToString();
        }
    }

    public static string Reverse(this string iText) {
        char[] aChars = iText.ToCharArray();
        Array.Reverse(aChars);
        return new string(aChars);
    }

    public static byte[] ToByteArray(this string iText) {
        return Encoding.UTF8.GetBytes(iText ?? string.Empty);
    }

    // Drops the characters that break names and label markup: control characters, NGUI colour
    // brackets and rich-text tag brackets.
    public static string FilterIllegal(this string iText) {
        if (string.IsNullOrEmpty(iText))
            return iText;
        StringBuilder aOut = new StringBuilder(iText.Length);
        foreach (char aChar in iText) {
            // char.IsControl also covers tab and newline, so the result is one line; the backslash
            // is dropped as well as the brackets.
            if (char.IsControl(aChar) || cIllegalChars.IndexOf(aChar) >= 0)
                continue;
            aOut.Append(aChar);
        }
        return aOut.ToString();
    }

    const string cIllegalChars = "[]<>\\";

    // Bit iBit (from 0) of the byte, as GMark.Is.
    public static bool Is(this byte iValue, int iBit) {
        return GMark.Is(iValue, iBit);
    }

    // Thousands separators: 1234567 gives "1,234,567".
    public static string GetMoneyStr(this int iValue) {
        // The "#,0" pattern always prints at least one digit, and invariant culture always uses
        // commas whatever the device locale: 0 gives "0", -1234 gives "-1,234".
        return iValue.ToString("#,0", CultureInfo.InvariantCulture);
    }
}

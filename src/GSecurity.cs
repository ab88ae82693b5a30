using System.Globalization;
using System.Text;

/// <summary>
/// The reversible cipher of the account texts, shared by the client and the localhost stand-in web service:
/// the UTF-8 bytes XOR'd with a short fixed key, written as upper-case hex. The output has none of the
/// characters the client splits on or leaves unescaped in a query (_ | , &amp; + space). Decrypt reverses it.
/// </summary>
public static class GSecurity {
    static readonly byte[] cKey = { 0x5A, 0xC3, 0x17, 0x8E, 0x21, 0x6B };

    public static string Encrypt(string iText) {
        byte[] aBytes = Encoding.UTF8.GetBytes(iText ?? string.Empty);
        var aOut = new StringBuilder(aBytes.Length * 2);
        for (int i = 0; i < aBytes.Length; i++)
            aOut.Append(((byte)(aBytes[i] ^ cKey[i % cKey.Length])).ToString("X2"));
        return aOut.ToString();
    }

    // Not hex of even length (not made by Encrypt) gives an empty text.
    public static string Decrypt(string iText) {
        if (string.IsNullOrEmpty(iText) || iText.Length % 2 != 0) return string.Empty;
        byte[] aBytes = new byte[iText.Length / 2];
        for (int i = 0; i < aBytes.Length; i++) {
            byte aByte;
            if (!byte.TryParse(iText.Substring(i * 2, 2), NumberStyles.HexNumber, null, out aByte)) return string.Empty;
            aBytes[i] = (byte)(aByte ^ cKey[i % cKey.Length]);
        }
        return Encoding.UTF8.GetString(aBytes);
    }
}

using System;
using System.Xml;
using Newtonsoft.Json;

/// <summary>
/// Shared work of the fixed-capacity text structs WideChar16 ... WideChar200: a WideCharN keeps at most N-1
/// characters (the last place is the terminator); the text ends at the first '\0'.
/// </summary>
public static class WideChar
{
	public static string ToText(char[] iText)
	{
		if (iText == null) return string.Empty;
		int aEnd = Array.IndexOf(iText, '\0');
		return new string(iText, 0, aEnd < 0 ? iText.Length : aEnd);
	}

	public static char[] ToChars(string iText, int iCapacity)
	{
		iText = iText ?? string.Empty;
		return iText.Substring(0, Math.Min(iText.Length, iCapacity - 1)).ToCharArray();
	}

	public static char[] ReadXml(XmlReader iReader, int iCapacity)
	{
		return ToChars(iReader.ReadElementContentAsString(), iCapacity);
	}
}

/// <summary>
/// The structs arrive in JSON as plain strings.
/// </summary>
public class WideCharConverter : JsonConverter
{
	public override bool CanConvert(Type objectType)
	{
		return objectType.Name.StartsWith("WideChar");
	}

	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
	{
		writer.WriteValue(value.ToString());
	}

	public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
	{
		return objectType.GetMethod("op_Implicit", new Type[] { typeof(string) }).Invoke(null, new object[] { reader.Value as string });
	}
}

using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Newtonsoft.Json;

/// <summary>
/// Text of at most 199 characters; in XML and JSON it is a plain string.
/// </summary>
[Serializable]
[JsonConverter(typeof(WideCharConverter))]
public struct WideChar200 : IXmlSerializable
{
	public char[] Text;

	public override string ToString() { return WideChar.ToText(Text); }
	public static implicit operator string(WideChar200 iValue) { return iValue.ToString(); }
	public static implicit operator WideChar200(string iValue) { return new WideChar200 { Text = WideChar.ToChars(iValue, 200) }; }

	public XmlSchema GetSchema() { return null; }
	public void ReadXml(XmlReader iReader) { Text = WideChar.ReadXml(iReader, 200); }
	public void WriteXml(XmlWriter iWriter) { iWriter.WriteString(ToString()); }
}

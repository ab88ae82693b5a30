using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Newtonsoft.Json;

/// <summary>
/// Text of at most 15 characters; in XML and JSON it is a plain string.
/// </summary>
[Serializable]
[JsonConverter(typeof(WideCharConverter))]
public struct WideChar16 : IXmlSerializable
{
	public char[] Text;

	public override string ToString() { return WideChar.ToText(Text); }
	public static implicit operator string(WideChar16 iValue) { return iValue.ToString(); }
	public static implicit operator WideChar16(string iValue) { return new WideChar16 { Text = WideChar.ToChars(iValue, 16) }; }

	public XmlSchema GetSchema() { return null; }
	public void ReadXml(XmlReader iReader) { Text = WideChar.ReadXml(iReader, 16); }
	public void WriteXml(XmlWriter iWriter) { iWriter.WriteString(ToString()); }
}

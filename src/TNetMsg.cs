using System;
using System.Text;
using Newtonsoft.Json;

/// <summary>
/// One received message: its numbers and its body. The readers take little-endian values from the body at
/// Value.Index and move past them.
/// </summary>
public class TNetMsg
{
	public byte MsgNo;
	public byte SubNo;
	public ByteArray Value = new ByteArray();

	public byte GetMsgToByte()
	{
		return Value.Data[Value.Index++];
	}

	public ushort GetMsgToWord()
	{
		ushort aValue = BitConverter.ToUInt16(Value.Data, Value.Index);
		Value.Index += 2;
		return aValue;
	}

	public int GetMsgToInt()
	{
		int aValue = BitConverter.ToInt32(Value.Data, Value.Index);
		Value.Index += 4;
		return aValue;
	}

	public uint GetMsgToDWord()
	{
		uint aValue = BitConverter.ToUInt32(Value.Data, Value.Index);
		Value.Index += 4;
		return aValue;
	}

	/// <summary>
	/// A JSON text after its byte count as a word; iIsUTF8 false reads it as ASCII.
	/// </summary>
	public T GetMsgToJsonType<T>(bool iIsUTF8)
	{
		ushort aLen = GetMsgToWord();
		string aText = (iIsUTF8 ? Encoding.UTF8 : Encoding.ASCII).GetString(Value.Data, Value.Index, aLen);
		Value.Index += aLen;
		return JsonConvert.DeserializeObject<T>(aText);
	}
}

/*
 * Shared declarations for JSON conversion: token and value kinds, parser grammar tokens, delegate
 * shapes for custom import and export, and the interface that a JSON value wrapper exposes.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;

internal enum Condition
{
	InArray,
	InObject,
	NotAProperty,
	Property,
	Value,
}

internal delegate void ExporterFunc(object obj, JsonWriter writer);
public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

internal delegate object ImporterFunc(object input);
public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

/// <summary>
/// Extends both IList and IOrderedDictionary, so a single wrapper can be reached by index or by
/// key.
/// </summary>
public interface IJsonWrapper : IList, IOrderedDictionary
{
	bool IsArray { get; }
	bool IsBoolean { get; }
	bool IsDouble { get; }
	bool IsInt { get; }
	bool IsLong { get; }
	bool IsObject { get; }
	bool IsString { get; }

	bool GetBoolean();
	double GetDouble();
	int GetInt();
	JsonType GetJsonType();
	long GetLong();
	string GetString();

	void SetBoolean(bool val);
	void SetDouble(double val);
	void SetInt(int val);
	void SetJsonType(JsonType type);
	void SetLong(long val);
	void SetString(string val);

	string ToJson();
	void ToJson(JsonWriter writer);
}

public enum JsonToken
{
	None,
	ObjectStart,
	PropertyName,
	ObjectEnd,
	ArrayStart,
	ArrayEnd,
	Int,
	Long,
	Double,
	String,
	Boolean,
	Null,
}

public enum JsonType
{
	None,
	Object,
	Array,
	String,
	Int,
	Long,
	Double,
	Boolean,
}

internal enum ParserToken
{
	/// <summary>
	/// Starts at 65536, one past the largest char value, so no member equals any UTF-16 code unit;
	/// later members follow as 65537 and up.
	/// </summary>
	None = 65536,
	Number,
	True,
	False,
	Null,
	CharSeq,
	Char,
	Text,
	Object,
	ObjectPrime,
	Pair,
	PairRest,
	Array,
	ArrayPrime,
	Value,
	ValueRest,
	String,
	End,
	Epsilon,
}

internal struct PropertyMetadata
{
	public MemberInfo Info;
	public bool IsField;
	public System.Type Type;
}

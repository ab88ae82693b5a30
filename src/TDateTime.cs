/*
 * Represents a point in time both as a local DateTime and as whole milliseconds since the Unix
 * epoch in UTC. Every constructor and AddSeconds set the two fields together, so they describe the
 * same instant. The converter is bound to the struct by its JsonConverter attribute. It writes the
 * struct as a JSON integer of those milliseconds and reads it back only from an integer token.
 * Implicit conversions from long and DateTime let either form be assigned directly.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

public class TDateTimeConverter : JsonConverter
{
	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
		long aJavaMilliSecond = 0;
		
		if(value is TDateTime )
			aJavaMilliSecond = ((TDateTime)value).JavaMilliSecond;
		else
			throw new Exception("Expected TDateTime object value.");
		
		writer.WriteValue(aJavaMilliSecond);
    }
 
    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
		// Dates stored as strings or floats are rejected with an exception, not parsed.
		if(reader.TokenType != Newtonsoft.Json.JsonToken.Integer )
			throw new Exception(string.Format("Unexpected token parsing date. Expected Integer, got {0}.", reader.TokenType));
		
		long aJavaMilliSecond = (long)reader.Value;
		
		return new TDateTime(aJavaMilliSecond);		
    }
	
    public override bool CanWrite { get { return base.CanWrite; } }
 
    public override bool CanRead { get { return true; } }
 
    /// <summary>
    /// Accepts any type; the attribute on TDateTime is what limits where it is used.
    /// </summary>
    public override bool CanConvert(Type objectType)
    {
		return true;
    }
}

[JsonConverter(typeof(TDateTimeConverter))]
public struct TDateTime {
	static readonly DateTime utcBaseTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	
	private long mJavaMilliSecond;
	private DateTime mDateTime;
	
	public DateTime DotNETDateTime
	{
		get{return mDateTime;}
	}
	
	public long JavaMilliSecond
	{
		get{return mJavaMilliSecond;}
	}
	
	public void AddSeconds(double iValue)
	{
		mDateTime = mDateTime.AddSeconds(iValue);
		// The milliseconds are recomputed from the UTC form; the cast drops any fraction of a
		// millisecond.
		mJavaMilliSecond = (long)(mDateTime.ToUniversalTime().Subtract(utcBaseTime).TotalMilliseconds);
	}
	
	public TDateTime(long aValue)
	{
		mJavaMilliSecond = aValue;
		// For example, 1000 gives one second past the epoch in UTC, shown in the machine's local
		// time zone.
		mDateTime = utcBaseTime.Add( new TimeSpan(mJavaMilliSecond * TimeSpan.TicksPerMillisecond) ).ToLocalTime();
	}
	
	public TDateTime(DateTime dt)
	{
		mDateTime = dt;
		// A DateTime of unspecified kind is treated as local by ToUniversalTime.
		mJavaMilliSecond = (long)(mDateTime.ToUniversalTime().Subtract(utcBaseTime).TotalMilliseconds);
	}
	
	public TDateTime(TDateTime dt)
	{
		mDateTime = dt.mDateTime;
		mJavaMilliSecond = dt.mJavaMilliSecond;
	}
	
	public static implicit operator TDateTime(long aValue)
	{
		return new TDateTime(aValue);
	}
	
	public static implicit operator TDateTime(DateTime dt)
	{
		return new TDateTime(dt);
	}
	
}

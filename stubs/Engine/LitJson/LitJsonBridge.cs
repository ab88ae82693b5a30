// Stand-in for the game's LitJson copy: hands JsonWriter, JsonData and JsonMapper on to the LitJson package.
// JsonWriter sits in a namespace only src's JsonTypes.cs imports, so it hides no other JsonWriter (e.g. Json.NET's).
namespace System.Collections.Specialized
{
	public class JsonWriter : LitJson.JsonWriter { }
}

public class JsonData : LitJson.JsonData { }

public class JsonMapper : LitJson.JsonMapper
{
	public static new JsonData ToObject(string json)
	{
		return (JsonData)ToWrapper(() => new JsonData(), json);
	}
}

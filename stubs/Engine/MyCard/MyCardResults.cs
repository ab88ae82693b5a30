// Stand-in for the MyCard payment SDK's result objects, read from its JSON answers by Json.NET.
public class GetAuthCodeResult
{
	public string ReturnCode;
	public string AuthCode;
}

public class SDKResult
{
	public string ReturnCode;
	public string PayResult;
}

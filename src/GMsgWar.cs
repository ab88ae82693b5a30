/// <summary>
/// War messages. mLeftName and mRightName are the two sides' names for the next fight's VS intro:
/// the screens that start a fight set them.
/// </summary>
public static class GMsgWar
{
	public static string mLeftName;
	public static string mRightName;
}

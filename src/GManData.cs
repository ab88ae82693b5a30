/// <summary>
/// The signed-in player's data and the helpers that read and change it.
/// </summary>
public static class GManData
{
	public static TBaseType mPlayer;
}

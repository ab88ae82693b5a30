/// <summary>
/// The ally select screen of the siege stages.
/// </summary>
public class TFriendSelectManager
{
	public static TFriendSelectManager Self;
	public MFriendSelect mUI;
}

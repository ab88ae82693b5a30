/// <summary>
/// The list of a soldier's details, built from the SoldierInfoList_2 package. The friend help opens it over
/// itself (MFriendHelpUI.FriendHelpToSoldierInfoList).
/// </summary>
public class TSoldierInfoListManager
{
	public static TSoldierInfoListManager Self;
	public MSoldierInfoListUI mUI;
}

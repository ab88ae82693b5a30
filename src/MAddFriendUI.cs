/// <summary>
/// The page that offers to add the battle's helper as a friend. sMonsterData is the helper chosen in the
/// friend help (once the new player's guide is over).
/// </summary>
public class MAddFriendUI : MBaseUI
{
	public static TFMonsterInfoData sMonsterData;
}

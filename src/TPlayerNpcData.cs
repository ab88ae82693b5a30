/// <summary>
/// A player's role built in the lobby (MNpcManager): the player's MainID, the role and the Move that walks it.
/// </summary>
public struct TPlayerNpcData
{
	public uint MainID;
	public SangoAvatar RoleAvatar;
	public Move RoleMove;

	public TPlayerNpcData(uint iMainID, SangoAvatar iRoleAvatar, Move iRoleMove)
	{
		MainID = iMainID;
		RoleAvatar = iRoleAvatar;
		RoleMove = iRoleMove;
	}
}

/// <summary>
/// An entry of MNpcManager's build queue: Kind 0 a team NPC, 1 another player (MainID, Name), 2 a model swap
/// of a player already built; NpcData is the role to build.
/// </summary>
public struct TBuildNpcData
{
	public int Kind;
	public uint MainID;
	public string Name;
	public TNpcData NpcData;

	public TBuildNpcData(int iKind, uint iMainID, string iName, TNpcData iNpcData)
	{
		Kind = iKind;
		MainID = iMainID;
		Name = iName;
		NpcData = iNpcData;
	}
}

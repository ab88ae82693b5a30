/// <summary>
/// Another player in the lobby (GPlayersData.mPlayerAy): id, name, the leader soldier shown and its weapon,
/// FCard for the flash card, and the status light (0 none, else sprite "Mode_000" + Status).
/// </summary>
public struct TPlayerData
{
	public uint MainID;
	public string Name;
	public ushort SoldierID;
	public ushort WeaponID;
	public bool FCard;
	public byte Status;

	public TPlayerData(uint iMainID, string iName, ushort iSoldierID, ushort iWeaponID, bool iFCard, byte iStatus)
	{
		MainID = iMainID;
		Name = iName;
		SoldierID = iSoldierID;
		WeaponID = iWeaponID;
		FCard = iFCard;
		Status = iStatus;
	}
}

/// <summary>
/// What GMsgCommon.Send_GetPlayerData_Msg asks the game server for.
/// </summary>
public enum ePlayerDataKind : ushort
{
	Player = 1,
	BuyPointPrice = 2,
	// The boss-war attempts used (GManData.mLubuFightNumber).
	LubuFightNumber = 40,
}

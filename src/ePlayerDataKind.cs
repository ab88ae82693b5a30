/// <summary>
/// What GMsgCommon.Send_GetPlayerData_Msg asks the game server for.
/// </summary>
public enum ePlayerDataKind : ushort
{
	Player = 1,
	BuyPointPrice = 2,
	// The friend help's lists: the strangers kept by GMsgFriend's rank players, the friends, and the last
	// clear of the player's next stage.
	Stranger = 3,
	Friend = 5,
	PassStage = 20,
	// The boss-war attempts used (GManData.mLubuFightNumber).
	LubuFightNumber = 40,
	// The castle line's challenges used today (GManData.mChallengeNum) and its cool-down (TPVPTime).
	PVPChallenge = 41,
}

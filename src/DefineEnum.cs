/// <summary>
/// Enumerations shared across the game. No member has an explicit value, so each value is the
/// member's position counted from zero, and inserting or moving a member changes every later value.
/// Four of them use byte as the underlying type, which matters wherever a value is stored or sent
/// as a single byte.
/// </summary>
public enum EAssetBaseType
{
	Pad,
	Phone,
}

public enum EConnectStatus : byte
{
	Disconnect,
	Connect,
	Connecting,
	SockError,
}

public enum ECountry
{
	EN,
	TW,
	SC,
	JP,
	KR,
	HK,
	TAI,
	ID,
}

public enum EExtLanguage : byte
{
	ASCII,
	UTF8,
}

public enum EGameMark
{
	FirstOpenGameDo,
	FirstLocalLogin,
	SecondLocalLogin,
	FirstNormalLogin,
	ShowEvaluate,
	SelfSetMode,
	SelfModeKind,
	FirstCutScene,
}

public enum EScene
{
	Zero,
	ToLogin,
	Login,
	ToLobby,
	Lobby,
	ToGame,
	Game,
}

public enum ETimeEvtMode : byte
{
	No,
	One,
	Loop,
	Count,
}

public enum EXMLKind : byte
{
	Temporary,
	Persistent,
	Resource,
}

public enum FriendListMode
{
	Normal,
	Gift,
}

public enum PointKind
{
	Dragon,
	MyCard,
	NineEight,
}

public enum StatusIcon
{
	None,
	Training,
	Forging,
	PvE,
	SiegePvE,
	Kacha,
	PVP,
	LimitAct,
	FamousGeneral,
	Chat,
}

public enum TCutsceneType
{
	CY_NULL,
	CY_LOGIN_1,
	CY_LOGIN_2,
	CY_LOGIN_3,
	CY_CAOCAO,
	CY_SUNQUAN,
	CY_LIUBEI,
	CY_LOW_CY_SUNQUAN,
	CY_CASTLE,
	CY_FIGHT,
	CY_Kacha_1,
	CY_Kacha_1_2,
	CY_Kacha_1_3,
	CY_Kacha_10,
	CY_LOGIN2_1,
	CY_LOGIN2_2,
	CY_LOGIN2_3,
	CY_CAOCAO2,
	CY_SUNQUAN2,
	CY_LIUBEI2,
	CY_LOGIN3_1,
	CY_LOGIN3_2,
	CY_CAOCAO3,
	CY_SUNQUAN3,
	CY_LIUBEI3,
	CY_LUIBU3,
}

[System.Serializable]
public enum TFBFriendFilterTypes
{
	None,
	app_users,
	app_non_users,
}

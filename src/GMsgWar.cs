/// <summary>
/// War messages, group 4. mLeftName and mRightName are the two sides' names for the next fight's VS intro:
/// the screens that start a fight set them.
/// IntoSiegeWar (4, 1) enters the siege stage: the request carries the stage (word, NPID) and the automatic
/// siege with the ally flag (byte, 1 = on).
/// QuickRaid (4, 2) raids the current siege stage at once: the request has no body.
/// </summary>
public static class GMsgWar
{
	public const byte cMsgNo = 4;
	public const byte cIntoSiegeWar = 1;
	public const byte cQuickRaid = 2;

	public static string mLeftName;
	public static string mRightName;
	// The battle to come is a boss war (the battle-kind menu sets it).
	public static bool mIsLubuWar;

	/// <summary>
	/// Asks to enter the siege stage iNPID; iAutoWithFriend asks for the automatic siege with the ally, which
	/// PuzzleConst.SiegePvEAutoWithFriend keeps for the battle.
	/// </summary>
	public static void Send_IntoSiegeWar_Msg(ushort iNPID, bool iAutoWithFriend)
	{
		PuzzleConst.SiegePvEAutoWithFriend = iAutoWithFriend;
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushWord(iNPID);
		TPacket.PushByte((byte)(iAutoWithFriend ? 1 : 0));
		GSocket.SendMsg(cMsgNo, cIntoSiegeWar);
	}

	public static void Send_QuickRaid_Msg()
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		GSocket.SendMsg(cMsgNo, cQuickRaid);
	}
}

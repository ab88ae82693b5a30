using UnityEngine;

/// <summary>
/// Friend messages. Check invite code (5, 1): the code a new player typed (word-length text), the invite code
/// of the friend who invited them (GManData.IDtoEntertainCode); the reply is a result byte, 1 a player has
/// that code, 2 none. Get rank players (5, 2): the number of players wanted (word); the server ranks the
/// other players (not friends) by how near their level is to the sender's and keeps the nearest as the
/// sender's strangers, which GMsgCommon's stranger kind then sends; the reply is how many it kept (word).
/// </summary>
public static class GMsgFriend
{
	public const byte cMsgNo = 5;
	public const byte cCheckEntertainCode = 1;
	public const byte cGetRankPlayers = 2;
	// Text of a wrong invite code.
	private const int cCodeWrongTextID = 200200;

	public static void Send_CheckEntertainCode_Msg(string iCode)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushStringByWordLen(iCode);
		GSocket.SendMsg(cMsgNo, cCheckEntertainCode);
	}

	/// <summary>
	/// A right code lets the name step end; a wrong one is cleared.
	/// </summary>
	public static void Rec_CheckEntertainCode_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		if (iMsg.GetMsgToByte() == 1)
		{
			MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.PlayerName_Step_2;
			return;
		}
		MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(cCodeWrongTextID), string.Empty);
		TCreatPlayerManager.Self.mPlayerNameUI.CheckCodeFail();
	}

	public static void Send_GetRankPlayers_Msg(int iCount)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushWord((ushort)iCount);
		GSocket.SendMsg(cMsgNo, cGetRankPlayers);
	}

	public static void Rec_GetRankPlayers_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		Debug.Log("Rec_GetRankPlayers_Msg strangers " + iMsg.GetMsgToWord());
	}
}

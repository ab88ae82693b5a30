/// <summary>
/// Friend messages. Check invite code (5, 1): the code a new player typed (word-length text), the invite code
/// of the friend who invited them (GManData.IDtoEntertainCode); the reply is a result byte, 1 a player has
/// that code, 2 none.
/// </summary>
public static class GMsgFriend
{
	public const byte cMsgNo = 5;
	public const byte cCheckEntertainCode = 1;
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
}

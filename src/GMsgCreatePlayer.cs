using UnityEngine;

/// <summary>
/// Creating the account's player. Check name (1, 2): the name (word-length text); the reply is a result byte,
/// 1 free, 2 taken. Create player (1, 3): name, sex, feature and player kind (the lord chosen); the reply is a
/// result byte, 1 created with the new player's record (JSON) after it, 2 name taken.
/// </summary>
public static class GMsgCreatePlayer
{
	public const byte cMsgNo = 1;
	public const byte cCheckName = 2;
	public const byte cCreatePlayer = 3;
	// Text of a taken name.
	private const int cNameTakenTextID = 200199;

	public static void Send_CheckName_Msg(string iName)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushStringByWordLen(iName);
		GSocket.SendMsg(cMsgNo, cCheckName);
	}

	public static void Rec_CheckName_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		if (iMsg.GetMsgToByte() == 1)
			TCreatPlayerManager.Self.mPlayerNameUI.CheckNameFinish();
		else
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(cNameTakenTextID), string.Empty);
	}

	public static void Send_CreatePlayer_Msg(TCreateRole iRole)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushStringByWordLen(iRole.Name);
		TPacket.PushByte(iRole.Sex);
		TPacket.PushByte(iRole.Feature);
		TPacket.PushByte(iRole.PlayerKind);
		GSocket.SendMsg(cMsgNo, cCreatePlayer);
	}

	/// <summary>
	/// Created: the lords stop, the story closes, and the new player enters the lobby.
	/// </summary>
	public static void Rec_CreatePlayer_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		if (iMsg.GetMsgToByte() != 1)
		{
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(cNameTakenTextID), string.Empty);
			return;
		}
		GManData.mPlayer = iMsg.GetMsgToJsonType<TBaseType>(true);
		GManData.SetBoxNum();
		GManData.mSeverTime = iMsg.GetMsgToJsonType<TDateTime>(true);
		TCreatPlayerManager.Self.mSortInfoUI.bCreatePlayerSuccess = true;
		TCreatPlayerManager.Self.mSortInfoUI.CreatRoleSucess();
		MGameSys.DoStartCoroutine(MMapChanSys.Self.LoginToLobby());
	}
}

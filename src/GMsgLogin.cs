using System.Collections;
using UnityEngine;

/// <summary>
/// The game-server login, message (1, 1). The request carries the account and password (word-length texts) that
/// the web sign-in set (SetAccountPassword), or the device id and an empty password for a fast login. The reply
/// carries a result byte: 1 the account has a player: its record, the server's clock (JSON), the day of the
/// daily login award (0 none) and the bulletins (JSON texts) follow: on to the lobby; 2 the account has none
/// yet: on to the character creation; 3 refused.
/// </summary>
public static class GMsgLogin
{
	public const byte cMsgNo = 1;
	public const byte cLogin = 1;
	// Text of a refused login.
	private const int cRefusedTextID = 200063;

	public static bool sIsFastLogin;
	private static string sAccount = string.Empty;
	private static string sPassword = string.Empty;

	public static void SetAccountPassword(string iAccount, string iPassword)
	{
		sAccount = iAccount;
		sPassword = iPassword;
	}

	public static void Send_Login_Msg()
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushStringByWordLen(sIsFastLogin ? CSystem.cDeviceUniqueIdentifier : sAccount);
		TPacket.PushStringByWordLen(sIsFastLogin ? string.Empty : sPassword);
		GSocket.SendMsg(cMsgNo, cLogin);
	}

	public static void Rec_Login_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aResult = iMsg.GetMsgToByte();
		switch (aResult)
		{
			case 1:
				GManData.mPlayer = iMsg.GetMsgToJsonType<TBaseType>(true);
				GManData.SetBoxNum();
				GManData.mSeverTime = iMsg.GetMsgToJsonType<TDateTime>(true);
				GManData.mLogitAward = iMsg.GetMsgToByte();
				MWelcomeUI.mSystemBulletinAy = iMsg.GetMsgToJsonType<string[]>(true);
				MGameSys.DoStartCoroutine(MMapChanSys.Self.LoginToLobby());
				break;
			case 2:
				MGameSys.DoStartCoroutine(ToCreatPlayer());
				break;
			default:
				MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(cRefusedTextID));
				break;
		}
	}

	private static IEnumerator ToCreatPlayer()
	{
		yield return MGameSys.Self.StartCoroutine(TCreatPlayerManager.Init());
		TCreatPlayerManager.Self.mPlayerNameUI.SeverSelectToCreatPlayer();
	}
}

using UnityEngine;

/// <summary>
/// Gift messages of the teacher page (MNoviceTeachUI): the limited activity's two gifts and the one-time reward
/// for rating the game. Group 12:
/// (12,1) ActivityGift: request [byte gift 1|2 (eActivityEvent First|Second)]. Reply [byte result, byte gift];
///   result 1: [int money, int diamonds, int silver given, word seconds until the next gift opens (0: none left)];
///   result 2: [byte reason]; reason 1 (not open yet) is followed by [word seconds left], 2 = already claimed.
/// (12,2) Evaluate: request with no payload. Reply [byte result]; 1: [int diamonds given]; 2: [byte reason]
///   (1 = already paid).
/// </summary>
public static class GMsgGiftBouns
{
	public const byte cMsgNo = 12;
	public const byte cActivityGift = 1;
	public const byte cEvaluate = 2;

	public static void Send_ActivityGift_Msg(byte iKind)
	{
		TConnectManager.Self.Open();
		Debug.Log("Send_ActivityGift_Msg");
		GSocket.Clear();
		TPacket.PushByte(iKind);
		GSocket.SendMsg(cMsgNo, cActivityGift);
	}

	public static void Rec_ActivityGift_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aResult = iMsg.GetMsgToByte();
		byte aKind = iMsg.GetMsgToByte();
		TActivityGiftTime.bTimeZero = false;
		switch (aResult)
		{
			case 1:
				int aMoney = iMsg.GetMsgToInt();
				int aDiamond = iMsg.GetMsgToInt();
				int aSilver = iMsg.GetMsgToInt();
				GManData.AddMoney(aMoney);
				GManData.AddDimond(aDiamond);
				GManData.AddSilver(aSilver);
				MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200073) + "\n" + aMoney + TUITextManager.Self.GetUIText(200201) +
					"\n" + aDiamond + TUITextManager.Self.GetUIText(200208) + "\n" + aSilver + TUITextManager.Self.GetUIText(200202),
					TUITextManager.Self.GetUIText(100008));
				NextActivityGift(aKind);
				TActivityGiftTime.mSecond = iMsg.GetMsgToWord();
				break;
			case 2:
				byte aReason = iMsg.GetMsgToByte();
				if (aReason == 1)
				{
					MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200074), TUITextManager.Self.GetUIText(100009));
					TActivityGiftTime.mSecond = iMsg.GetMsgToWord();
				}
				else
				{
					MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200075), TUITextManager.Self.GetUIText(100009));
					NextActivityGift(aKind);
				}
				break;
			default:
				Debug.Log("Rec_ActivityGift_Msg result " + aResult);
				break;
		}
	}

	// Gift iKind is claimed: the second one comes next, or, after the second, the activity is over.
	private static void NextActivityGift(byte iKind)
	{
		if (iKind == 1)
			TActivityGiftTime.mActivityEvent = eActivityEvent.Second;
		else
			TActivityGiftTime.sActivityOver = true;
	}

	public static void Send_Evaluate_Msg()
	{
		TConnectManager.Self.Open();
		Debug.Log("Send_Evaluate_Msg");
		GSocket.Clear();
		GSocket.SendMsg(cMsgNo, cEvaluate);
	}

	public static void Rec_Evaluate_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aResult = iMsg.GetMsgToByte();
		switch (aResult)
		{
			case 1:
				int aDiamond = iMsg.GetMsgToInt();
				GManData.AddDimond(aDiamond);
				GMark.Is(ref GManData.mPlayer.KeepData.EverMark, TActivityGiftTime.cEvaluateMark, true);
				MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200073) + "\n" + aDiamond + TUITextManager.Self.GetUIText(200208),
					TUITextManager.Self.GetUIText(100008));
				break;
			case 2:
				iMsg.GetMsgToByte();
				GMark.Is(ref GManData.mPlayer.KeepData.EverMark, TActivityGiftTime.cEvaluateMark, true);
				MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200075), TUITextManager.Self.GetUIText(100009));
				break;
			default:
				Debug.Log("Rec_Evaluate_Msg result " + aResult);
				break;
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Common game-server messages. GetPlayerData is message (2, 1): the request carries the kind (word), a sub
/// kind (byte) and a flag (byte); the reply carries the kind (word), then that kind's data.
/// </summary>
public static class GMsgCommon
{
	public const byte cMsgNo = 2;
	public const byte cGetPlayerData = 1;

	public static void Send_GetPlayerData_Msg(ushort iKind, byte iSub = 0, bool iFlag = false)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushWord(iKind);
		TPacket.PushByte(iSub);
		TPacket.PushByte((byte)(iFlag ? 1 : 0));
		GSocket.SendMsg(cMsgNo, cGetPlayerData);
	}

	/// <summary>
	/// Player: the player record as JSON. MSG_ID_RECEIPT_PROC (after a web receipt check): the diamond total and
	/// the diamonds bought in all (DWords), which set the VIP level; the purchase then finishes. Stranger, Friend:
	/// the helpers (JSON TFMonsterInfoData list: the player and the leader of his fight team) of GMsgFriend's rank
	/// players or of the friends; the friend help is built anew. PassStage: the teams of the last players who
	/// cleared the player's next stage (NFID), the latest first (JSON TClearMLookData; TeamDataAy null when
	/// nobody has).
	/// </summary>
	public static void Rec_GetPlayerData_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		ushort aKind = iMsg.GetMsgToWord();
		switch ((ePlayerDataKind)aKind)
		{
			case ePlayerDataKind.Player:
				GManData.mPlayer = iMsg.GetMsgToJsonType<TBaseType>(true);
				GManData.SetBoxNum();
				break;
			case ePlayerDataKind.Stranger:
				GManData.mStrangerData = iMsg.GetMsgToJsonType<List<TFMonsterInfoData>>(true);
				MGameSys.DoStartCoroutine(TFriendHelpManager.Self.mUI.SetPVEDataFinish());
				break;
			case ePlayerDataKind.Friend:
				GManData.mFriendData = iMsg.GetMsgToJsonType<List<TFMonsterInfoData>>(true);
				MGameSys.DoStartCoroutine(TFriendHelpManager.Self.mUI.SetPVEDataFinish());
				break;
			case ePlayerDataKind.PassStage:
				GManData.mPassStagePlayerData = iMsg.GetMsgToJsonType<TClearMLookData>(true);
				break;
			case (ePlayerDataKind)eMsgIDS_WEB_GAME.MSG_ID_RECEIPT_PROC:
				GManData.mPlayer.KeepData.Diamond = iMsg.GetMsgToDWord();
				GManData.mPlayer.KeepData.AddDia = iMsg.GetMsgToDWord();
				GManData.SetVIP();
				TStoreKitManager.BuyFinish();
				break;
			// A byte count, then the boss-war attempts used, one byte a fight mark (TFileWarDataC.WarFightMark - 1).
			case ePlayerDataKind.LubuFightNumber:
				GManData.mLubuFightNumber = new byte[iMsg.GetMsgToByte()];
				for (int i = 0; i < GManData.mLubuFightNumber.Length; i++)
					GManData.mLubuFightNumber[i] = iMsg.GetMsgToByte();
				break;
			// The challenges used today (int) and the cool-down left (DWord seconds); the PVP screen shows them.
			case ePlayerDataKind.PVPChallenge:
				GManData.mChallengeNum = iMsg.GetMsgToInt();
				TPVPTime.StartCD((int)iMsg.GetMsgToDWord());
				if (TPVPManager.Self != null)
					TPVPManager.Self.mUI.SetChallengeNum();
				break;
			default:
				Debug.Log("Rec_GetPlayerData_Msg kind " + aKind);
				break;
		}
	}
}

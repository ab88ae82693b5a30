using UnityEngine;

/// <summary>
/// Soldier and team messages, group 3 (the group of the store's AddSTA message, 3/9).
/// PVPTeamBuild (3, 1) saves one PVP team: the request carries the kind (byte: 5, 7, 8 = attack team 1, 2, 3;
/// 6 = defence team), the slot count (byte) and the slots (word each, an ItemAy index plus one, 0 = empty);
/// the reply carries the result (byte: 1 saved, 2 refused) and the kind (byte).
/// ChangePVPTeam (3, 2) picks the attack team used: the request carries the team index (byte, 0-2); the reply
/// carries the result (byte: 1 done, 2 refused) and the team index (byte).
/// ChangeTeam (3, 3) makes a team the fight team (FightTeamIDX): the request carries the team index (byte, 0-4);
/// the reply carries the result (byte: 1 done, 2 refused) and the team index (byte).
/// ItemEquip (3, 4) puts equipment on a soldier or takes it off: the request carries the soldier (word, ItemAy
/// index), the kind (byte: 1 put on, 2 take off, 3 put on the sub-weapon, 4 take off the sub-weapon), the slot
/// (byte: 0 weapon, 1 armour, 2 item, 3 sub-weapon) and the equipment put on (word, EItemAy index plus one; a
/// take-off's is not read); the reply carries the result (byte: 1 done, 2 refused) and the request's soldier,
/// kind, slot and equipment.
/// </summary>
public static class GMsgSoliderItem
{
	public const byte cMsgNo = 3;
	public const byte cPVPTeamBuild = 1;
	public const byte cChangePVPTeam = 2;
	public const byte cChangeTeam = 3;
	public const byte cItemEquip = 4;

	// ItemEquip kinds.
	public const byte cPutOn = 1, cTakeOff = 2, cPutOnSub = 3, cTakeOffSub = 4;

	// PVPTeamBuild kind of the defence team; 5, 7 and 8 are the attack teams 1 to 3.
	private const byte cDefenceTeam = 6;

	public static void Send_PVPTeamBuild_Msg(byte iKind, ushort[] iTeam)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushByte(iKind);
		TPacket.PushByte((byte)iTeam.Length);
		for (int i = 0; i < iTeam.Length; i++)
			TPacket.PushWord(iTeam[i]);
		GSocket.SendMsg(cMsgNo, cPVPTeamBuild);
	}

	/// <summary>
	/// A saved attack team is copied into the player record; a refused one is rolled back on the team screen.
	/// </summary>
	public static void Rec_PVPTeamBuild_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aResult = iMsg.GetMsgToByte();
		byte aKind = iMsg.GetMsgToByte();
		MPVPTeamBuild aUI = TPVPTeamBuildManager.Self.mUI;
		if (aResult != 1)
		{
			Debug.Log("Rec_PVPTeamBuild_Msg refused, kind " + aKind);
			if (aKind == cDefenceTeam)
				aUI.ResetDBTeamData();
			else
				aUI.ResetPVPTeamData();
			return;
		}
		switch (aKind)
		{
			case 5: aUI.ChangePVPTeamData(0); break;
			case 7: aUI.ChangePVPTeamData(1); break;
			case 8: aUI.ChangePVPTeamData(2); break;
			case cDefenceTeam: aUI.ChangeDBTeamData(); break;
		}
	}

	public static void Send_ChangePVPTeam_Msg(byte iIdx)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushByte(iIdx);
		GSocket.SendMsg(cMsgNo, cChangePVPTeam);
	}

	/// <summary>
	/// The team shown on the team screen becomes the player's attack team (PvPTeamIDX).
	/// </summary>
	public static void Rec_ChangePVPTeam_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aResult = iMsg.GetMsgToByte();
		byte aIdx = iMsg.GetMsgToByte();
		if (aResult != 1)
		{
			Debug.Log("Rec_ChangePVPTeam_Msg refused, team " + aIdx);
			return;
		}
		TPVPTeamBuildManager.Self.mUI.ChangePVPTeamShowIdxData();
	}

	public static void Send_ChangeTeam_Msg(byte iIdx)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushByte(iIdx);
		GSocket.SendMsg(cMsgNo, cChangeTeam);
	}

	/// <summary>
	/// The team shown on the war confirm becomes the fight team. When the war confirm's start or clear button
	/// asked for the change (mIsGoWar), the stage entry it held back follows: a round sweep (BuyNormalWarClear,
	/// BuyNormalWarClearRound rounds), the auto-clear battle (PvEAutoClearStage) or the plain start; else the
	/// player stays in the lobby, whose avatar becomes the new leader.
	/// </summary>
	public static void Rec_ChangeTeam_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aResult = iMsg.GetMsgToByte();
		byte aIdx = iMsg.GetMsgToByte();
		if (aResult != 1)
		{
			Debug.Log("Rec_ChangeTeam_Msg refused, team " + aIdx);
			return;
		}
		MWarConfirmUI aUI = TWarConfirmManager.Self.mUI;
		aUI.ChangeTeamShowIdxData();
		if (!aUI.mIsGoWar)
		{
			MGameSys.DoStartCoroutine(MNpcManager.Self.ChangeTeam());
			return;
		}
		aUI.mIsGoWar = false;

		int aWarID = TFileWar.sNowWarID;
		bool aYY = aWarID >= 30000 && aWarID < 40000;
		if (PuzzleConst.BuyNormalWarClear)
		{
			if (PuzzleConst.BuyNormalWarClearRound > 1)
				GMsgWar.Send_IntoNormalWarAuto_Msg(aWarID, PuzzleConst.BuyNormalWarClearRound);
			else if (aYY)
				GMsgWar.Send_IntoYYWar_Msg(aWarID, true);
			else
				GMsgWar.Send_IntoNormalWar_Msg(aWarID, true);
		}
		else if (PuzzleConst.PvEAutoClearStage != 0)
		{
			if (aYY)
				GMsgWar.Send_IntoYYWar_Msg(aWarID, false);
			else
				GMsgWar.Send_IntoNormalWar_Msg(aWarID, false);
		}
		else if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
			GMsgWar.Send_IntoSiegeWar_Msg(GManData.mPlayer.NPID, false);
		else if (MMapChanSys.Self.mMode == ePuzzleMode.PvE)
		{
			if (aYY)
				GMsgWar.Send_IntoYYWar_Msg(aWarID, false);
			else if (aWarID >= 50000 && aWarID < 60000)
				GMsgWar.Send_IntoLubuWar_Msg(aWarID, false);
			else
				GMsgWar.Send_IntoNormalWar_Msg(aWarID, false);
		}
	}

	public static void Send_ItemEquip_Msg(ushort iItemIdx, byte iKind, byte iSlot, ushort iEItemNo)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushWord(iItemIdx);
		TPacket.PushByte(iKind);
		TPacket.PushByte(iSlot);
		TPacket.PushWord(iEItemNo);
		GSocket.SendMsg(cMsgNo, cItemEquip);
	}

	/// <summary>
	/// A take-off is counted by the soldier's equipment screen, which clears the slots after its last reply
	/// (SetDataChangeFinish). Equipment put on goes into the soldier's slot (the one it replaces is no longer
	/// worn) and the tool list goes back to the soldier.
	/// </summary>
	public static void Rec_ItemEquip_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aResult = iMsg.GetMsgToByte();
		ushort aItemIdx = iMsg.GetMsgToWord();
		byte aKind = iMsg.GetMsgToByte();
		byte aSlot = iMsg.GetMsgToByte();
		ushort aEItemNo = iMsg.GetMsgToWord();
		if (aResult != 1)
		{
			Debug.Log("Rec_ItemEquip_Msg refused, soldier " + aItemIdx + " kind " + aKind);
			return;
		}
		if (aKind == cTakeOff || aKind == cTakeOffSub)
		{
			TSoldierToolManager.Self.mUI.SetDataChangeFinish();
			return;
		}

		TSaveItem aItem = GManData.mPlayer.ItemAy[aItemIdx];
		ushort aOld = aKind == cPutOnSub ? aItem.Equip2 : aItem.EquipAy[aSlot];
		if (aOld != 0)
			GMark.Is(ref GManData.mPlayer.EItemAy[aOld - 1].Mark, (int)EitemMark.Equipped, false);
		GMark.Is(ref GManData.mPlayer.EItemAy[aEItemNo - 1].Mark, (int)EitemMark.Equipped, true);
		if (aKind == cPutOnSub)
			GManData.mPlayer.ItemAy[aItemIdx].Equip2 = aEItemNo;
		else
			GManData.mPlayer.ItemAy[aItemIdx].EquipAy[aSlot] = aEItemNo;
		TToolListManager.Self.mUI.EquipFinish(aItemIdx);
	}
}

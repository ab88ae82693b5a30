using UnityEngine;

/// <summary>
/// War messages, group 4. mLeftName and mRightName are the two sides' names for the next fight's VS intro:
/// the screens that start a fight set them. mData is the coming battle's stage and monster waves; mIsLubuWar is
/// set by the battle-kind menu when the stages shown are the boss (Lubu) war's.
/// IntoSiegeWar (4, 1) enters the siege stage: the request carries the stage (word, NPID) and the automatic
/// siege with the ally flag (byte, 1 = on); its reply (Rec_IntoSiegeWar_Msg) is Rec_IntoWar_Msg's for a battle.
/// QuickRaid (4, 2) raids the current siege stage at once: the request has no body; the reply carries 1 and the
/// result (TMissonResultSave, JSON), or 2 and the reason (byte).
/// IntoNormalWar (4, 3), IntoYYWar (4, 4) and IntoLubuWar (4, 5) enter a stage of the normal war table, the hero
/// (YY) table and the boss war: the request carries the stage (int) and the sweep flag (byte, 1 = clear it at
/// once, one round, instead of a battle). IntoNormalWarAuto (4, 6) sweeps a stage several times: the stage (int)
/// and the rounds (byte).
/// The four have one reply (Rec_IntoWar_Msg): 1, the rounds swept (byte, 0 = a battle), the energy left (word),
/// then for a battle the stage and its waves (TMissonResultType, JSON), for a sweep each round's result
/// (TMissonResultSave[], JSON: money, experience and the soldiers won) and the cooldown it starts (word,
/// seconds); or 2 and the reason (byte: 1 not enough energy, 2 the stage's plays are used up).
/// WarFight (4, 7) has the server resolve a wave of the battle (the board is not part of the project): the stage
/// (int), the wave (byte, from 0) and the team's fight power (int); reply 1, the outcome (byte: 1 won, 2 the team
/// fell) and the combos made (byte).
/// WarEnd (4, 8) ends the battle: the stage (int) and whether it was won (byte, 1 = won); reply 1. A won stage
/// advances the progress as TFileWar.Clearance (a siege stage, SpecilClearance) says, on both sides.
/// </summary>
public static class GMsgWar
{
	public const byte cMsgNo = 4;
	public const byte cIntoSiegeWar = 1;
	public const byte cQuickRaid = 2;
	public const byte cIntoNormalWar = 3;
	public const byte cIntoYYWar = 4;
	public const byte cIntoLubuWar = 5;
	public const byte cIntoNormalWarAuto = 6;
	public const byte cWarFight = 7;
	public const byte cWarEnd = 8;

	// Outcomes of a wave (WarFight's reply; mWaveResult 0 = waiting for it).
	public const byte cWaveWon = 1, cWaveLost = 2;

	// Refusals of the stage entries.
	public const byte cNoEnergy = 1, cNoPlay = 2;
	// The GameMark bit of the tutorial played (MWarConfirmUI plays the tutorial battle while it is unset).
	private const int cTutorialMark = 1;

	// Texts: not enough energy, the plays used up, the sweep's result, the element the stage requires, notice.
	private const int cNoEnergyTextID = 200591, cNoPlayTextID = 200590, cSweepTextID = 200592, cEleTextID = 200593;
	private const int cNoticeTextID = 100009;

	public static string mLeftName;
	public static string mRightName;
	public static TMissonResultType mData;
	public static bool mIsLubuWar;
	// The last wave's outcome and combos, and whether the battle end was answered.
	public static byte mWaveResult;
	public static int mWaveCombo;
	public static bool mWarEnded;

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

	/// <summary>
	/// The siege stage's battle (the layout of Rec_IntoWar_Msg's battle): the team screen that sent it (the ally
	/// select's) closes, then the battle begins; a refusal is told.
	/// </summary>
	public static void Rec_IntoSiegeWar_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		if (iMsg.GetMsgToByte() != 1)
		{
			byte aReason = iMsg.GetMsgToByte();
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(aReason == cNoEnergy ? cNoEnergyTextID : cNoPlayTextID), TUITextManager.Self.GetUIText(cNoticeTextID));
			return;
		}
		iMsg.GetMsgToByte();
		GManData.mPlayer.Energy = iMsg.GetMsgToWord();
		mData = iMsg.GetMsgToJsonType<TMissonResultType>(true);
		if (TPVPTeamBuildManager.Self != null && TMainUIManger.Self.mUI.mNowUI == TPVPTeamBuildManager.Self.mUI)
			TPVPTeamBuildManager.Self.mUI.ToGameProcess();
		MGameSys.DoStartCoroutine(MMapChanSys.Self.ToGame());
	}

	public static void Send_QuickRaid_Msg()
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		GSocket.SendMsg(cMsgNo, cQuickRaid);
	}

	/// <summary>
	/// The quick raid's result: the money, experience and soldiers won are the player's, and a notice tells them
	/// (the sweep's text, one round); the player record is asked anew for the level the experience raised. A
	/// refusal is told.
	/// </summary>
	public static void Rec_QuickRaid_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		if (iMsg.GetMsgToByte() != 1)
		{
			iMsg.GetMsgToByte();
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(cNoPlayTextID), TUITextManager.Self.GetUIText(cNoticeTextID));
			return;
		}
		TMissonResultSave aResult = iMsg.GetMsgToJsonType<TMissonResultSave>(true);
		GManData.AddMoney(aResult.MN);
		GManData.mPlayer.EXP += (uint)aResult.EXP;
		foreach (TMissonResultItem aItem in aResult.ITAy)
		{
			System.Array.Resize(ref GManData.mPlayer.ItemAy, GManData.mPlayer.ItemAy.Length + 1);
			GManData.mPlayer.ItemAy[GManData.mPlayer.ItemAy.Length - 1] = new TSaveItem(true) { ID = aItem.ID, Lv = aItem.LV };
			GManData.mNowItemNum++;
		}
		MInfoBox.Self.ShowMessage(string.Format(TUITextManager.Self.GetUIText(cSweepTextID), 1, aResult.MN, aResult.EXP, aResult.ITAy.Length), TUITextManager.Self.GetUIText(cNoticeTextID));
		GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerDataKind.Player);
	}

	public static void Send_IntoNormalWar_Msg(int iWarID, bool iAuto) { SendInto(cIntoNormalWar, iWarID, (byte)(iAuto ? 1 : 0)); }

	public static void Send_IntoYYWar_Msg(int iWarID, bool iAuto) { SendInto(cIntoYYWar, iWarID, (byte)(iAuto ? 1 : 0)); }

	public static void Send_IntoLubuWar_Msg(int iWarID, bool iAuto) { SendInto(cIntoLubuWar, iWarID, (byte)(iAuto ? 1 : 0)); }

	public static void Send_IntoNormalWarAuto_Msg(int iWarID, byte iRounds) { SendInto(cIntoNormalWarAuto, iWarID, iRounds); }

	private static void SendInto(byte iSubNo, int iWarID, byte iValue)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushInt(iWarID);
		TPacket.PushByte(iValue);
		GSocket.SendMsg(cMsgNo, iSubNo);
	}

	/// <summary>
	/// The reply to the four stage entries: a battle goes to the battle scene with its waves; a sweep is paid
	/// at once (TFileWar.Clearance counts each round), starts the cooldown, closes the war confirm and asks the
	/// player record anew for the level the experience raised.
	/// </summary>
	public static void Rec_IntoWar_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		if (iMsg.GetMsgToByte() != 1)
		{
			byte aReason = iMsg.GetMsgToByte();
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(aReason == cNoEnergy ? cNoEnergyTextID : cNoPlayTextID), TUITextManager.Self.GetUIText(cNoticeTextID));
			return;
		}
		byte aRounds = iMsg.GetMsgToByte();
		GManData.mPlayer.Energy = iMsg.GetMsgToWord();
		if (aRounds == 0)
		{
			mData = iMsg.GetMsgToJsonType<TMissonResultType>(true);
			MGameSys.DoStartCoroutine(MMapChanSys.Self.ToGame());
			return;
		}

		TMissonResultSave[] aResultAy = iMsg.GetMsgToJsonType<TMissonResultSave[]>(true);
		int aMoney = 0, aExp = 0, aSoldiers = 0;
		foreach (TMissonResultSave aResult in aResultAy)
		{
			GManData.AddMoney(aResult.MN);
			GManData.mPlayer.EXP += (uint)aResult.EXP;
			aMoney += aResult.MN;
			aExp += aResult.EXP;
			foreach (TMissonResultItem aItem in aResult.ITAy)
			{
				System.Array.Resize(ref GManData.mPlayer.ItemAy, GManData.mPlayer.ItemAy.Length + 1);
				GManData.mPlayer.ItemAy[GManData.mPlayer.ItemAy.Length - 1] = new TSaveItem(true) { ID = aItem.ID, Lv = aItem.LV };
				GManData.mNowItemNum++;
				aSoldiers++;
			}
			TFileWar.Self.Clearance();
		}
		PuzzleConst.ClearStageTime = Time.time + iMsg.GetMsgToWord();
		PuzzleConst.BuyNormalWarClear = false;
		TWarConfirmManager.Self.mUI.ToGameProcess();
		MInfoBox.Self.ShowMessage(string.Format(TUITextManager.Self.GetUIText(cSweepTextID), aRounds, aMoney, aExp, aSoldiers), TUITextManager.Self.GetUIText(cNoticeTextID));
		GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerDataKind.Player);
	}

	/// <summary>
	/// A stage with an element requirement (its bonus-time row's ELE, an element as a soldier's EME; 0 = none)
	/// admits only soldiers of that element. The team shown on the war confirm, which is to become the fight
	/// team, is checked: with a soldier of another element this says so and gives false.
	/// </summary>
	public static bool CheckEleChange(int iWarID)
	{
		byte aEle = TFileMBonusTime.Self.mData.FindData(iWarID).ELE;
		if (aEle == 0) return true;
		foreach (ushort aSlot in GManData.mPlayer.TeamDataAy[ShownTeam()].DataAy)
		{
			if (aSlot != 0 && TFileMonster.Self.mMonster.FindData(GManData.mPlayer.ItemAy[aSlot - 1].ID).EME != aEle)
			{
				MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(cEleTextID), TUITextManager.Self.GetUIText(cNoticeTextID));
				return false;
			}
		}
		return true;
	}

	// The team shown on the war confirm: the one whose frame (Team0 to Team4) is up.
	private static int ShownTeam()
	{
		Transform aUI = TWarConfirmManager.Self.mUI.transform;
		int i = 0;
		while (!aUI.Find("Team" + i).gameObject.activeSelf) i++;
		return i;
	}

	public static void Send_WarFight_Msg(int iWarID, byte iWave, int iFightPower)
	{
		GSocket.Clear();
		TPacket.PushInt(iWarID);
		TPacket.PushByte(iWave);
		TPacket.PushInt(iFightPower);
		GSocket.SendMsg(cMsgNo, cWarFight);
	}

	/// <summary>
	/// A wave's outcome and combos, which the battle (Puzzle) waits for.
	/// </summary>
	public static void Rec_WarFight_Msg(ref TNetMsg iMsg)
	{
		iMsg.GetMsgToByte();
		byte aResult = iMsg.GetMsgToByte();
		mWaveCombo = iMsg.GetMsgToByte();
		mWaveResult = aResult;
	}

	public static void Send_WarEnd_Msg(int iWarID, bool iWin)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushInt(iWarID);
		TPacket.PushByte((byte)(iWin ? 1 : 0));
		GSocket.SendMsg(cMsgNo, cWarEnd);
	}

	/// <summary>
	/// The battle end was taken: the tutorial battle marks the tutorial played (GameMark bit 1, as the server does),
	/// a won stage advances the progress (a siege stage along the push maps).
	/// </summary>
	public static void Rec_WarEnd_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		iMsg.GetMsgToByte();
		if (MMapChanSys.Self.mTeachTable != ePuzzleTeachTable.None)
			GMark.Is(ref GManData.mPlayer.GameMark, cTutorialMark, true);
		else if (Puzzle.Self != null && Puzzle.Self.mIsWin)
		{
			if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
				TFileWar.Self.SpecilClearance();
			else
				TFileWar.Self.Clearance();
		}
		mWarEnded = true;
	}
}

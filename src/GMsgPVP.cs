using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Cross-server PVP, guild boss and world boss messages, group cMsgNo (9). Every reply starts with the kind
/// byte of its request.
/// (9,1) cross-server PVP. Request: byte kind, byte rival row (1-based, kind 6), byte 1 when the player
///   starts a fight, byte history row (kind 4, 1 = newest). Kinds: 1 enter, 2 leave, 4 replay, 6 fight.
///   Reply 1: byte open, byte rule, int winnings, dword cool-down seconds, JSON TDSPVPType, JSON TRivalData[].
///   Reply 2: nothing more. Reply 4: byte ePVPResult of the fight replayed, JSON TMissonResultType (its battle).
///   Reply 6: byte result (0 lose, 1 win, 2 refused); unless refused: dword rank, JSON ushort[] combos,
///   int winnings, dword cool-down seconds, JSON TRivalData[], JSON TMissonResultType (the fight's battle).
/// (9,2) guild boss. Request: byte kind: 1 attack, 2 enter, 3 leave, 4 replay (members again), 7 start the
///   boss (post 1), 8 screen shown. Reply 1: byte 0 refused, 1 the player's hit, 2 another member's hit;
///   unless refused: dword damage, then the state. Replies 2, 4, 7, 8: the state. Reply 3: nothing more.
///   Reply 1 with 2 is sent by the server alone, to the others on the boss's map, as is reply 5: byte 1 the boss's big
///   attack, 0 its small one, while it fights.
///   State: byte TGuildBossTime.eBossStatus, dword seconds left in it (of the fight, from its start), word boss ID,
///   dword HP, dword max HP, byte LV, word weapon ID, byte own rank (0 unranked), dword own damage,
///   JSON TInjureRankData[] (top 5), JSON uint[] ManIDs of the members on the map.
/// (9,3) world boss, one for the server's players. Request: byte kind: 1 attack, 2 enter. Reply 1: byte 0 refused
///   (the boss has fallen), 1 the player's hit, 2 another player's hit (sent by the server alone to the others on the
///   boss's map); unless refused: dword damage, then the boss. Reply 2: the boss.
///   Boss: word boss ID, dword HP, word weapon ID.
/// (9,4) siege allies. Request: nothing. Reply: JSON TFriendPVPTeamInfoData[], the allies offered for the siege.
/// </summary>
public static class GMsgPVP
{
	public const byte cMsgNo = 9;
	public const byte cCrossServerPVP = 1;
	public const byte cGuildBoss = 2;
	public const byte cWorldBoss = 3;
	public const byte cSiegeAlly = 4;

	// The cross-server event is open: its buttons work only then.
	public static bool mDSPVPIsOpen;
	// Cross-server winnings shown on the screen.
	public static int mWinnings;

	public static void Send_CrossServerPVP_Msg(byte iKind, byte iRival, bool iIsFight, byte iHistory)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushByte(iKind);
		TPacket.PushByte(iRival);
		TPacket.PushByte((byte)(iIsFight ? 1 : 0));
		TPacket.PushByte(iHistory);
		GSocket.SendMsg(cMsgNo, cCrossServerPVP);
	}

	public static void Send_GuildBoss_Msg(byte iKind)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushByte(iKind);
		GSocket.SendMsg(cMsgNo, cGuildBoss);
	}

	public static void Send_WorldBoss_Msg(byte iKind)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushByte(iKind);
		GSocket.SendMsg(cMsgNo, cWorldBoss);
	}

	public static void Send_SiegeAlly_Msg()
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		GSocket.SendMsg(cMsgNo, cSiegeAlly);
	}

	/// <summary>
	/// The allies offered: the ally select lists them (the PVP screen's fight goes on there).
	/// </summary>
	public static void Rec_SiegeAlly_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		MFriendSelect.sPVPShowData = new List<TFriendPVPTeamInfoData>(iMsg.GetMsgToJsonType<TFriendPVPTeamInfoData[]>(true) ?? new TFriendPVPTeamInfoData[0]);
		MGameSys.DoStartCoroutine(ToFriendSelect());
	}

	private static IEnumerator ToFriendSelect()
	{
		yield return MGameSys.DoStartCoroutine(TFriendSelectManager.Init());
		TFriendSelectManager.Self.mUI.PVPToFriendSelect();
	}

	public static void Rec_CrossServerPVP_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aKind = iMsg.GetMsgToByte();
		MCrossServerPVPUI aUI = TCrossServerPVPManager.Self != null ? TCrossServerPVPManager.Self.mUI : null;
		switch (aKind)
		{
			case 1:
				mDSPVPIsOpen = iMsg.GetMsgToByte() == 1;
				MCrossServerPVPUI.mRule = iMsg.GetMsgToByte();
				mWinnings = iMsg.GetMsgToInt();
				TCrossServerPVPTime.StartCD((int)iMsg.GetMsgToDWord());
				GManData.mPlayer.DSPVP = iMsg.GetMsgToJsonType<TDSPVPType>(true);
				SetRivals(ref iMsg);
				MGameSys.DoStartCoroutine(ToCrossServerPVP());
				break;
			case 4:
				ePVPResult aResult = (ePVPResult)iMsg.GetMsgToByte();
				GMsgWar.mData = iMsg.GetMsgToJsonType<TMissonResultType>(true);
				if (aUI != null)
					MGameSys.DoStartCoroutine(FightBattle(aUI, aResult == ePVPResult.IWin || aResult == ePVPResult.RivalFailure));
				break;
			case 6:
				byte aFight = iMsg.GetMsgToByte();
				if (aFight == 2)
				{
					if (aUI != null)
						aUI.SetFightState();
					break;
				}
				GManData.mPlayer.DSPVP.PVPOrder = iMsg.GetMsgToDWord();
				GManData.mPlayer.DSPVP.Combo = iMsg.GetMsgToJsonType<ushort[]>(true);
				GManData.mPlayer.DSPVP.CHN++;
				mWinnings = iMsg.GetMsgToInt();
				TCrossServerPVPTime.StartCD((int)iMsg.GetMsgToDWord());
				SetRivals(ref iMsg);
				TPVPHistoryData aHistory;
				aHistory.Result = aFight == 1 ? ePVPResult.IWin : ePVPResult.IFailure;
				aHistory.RivalName = GMsgWar.mRightName;
				aHistory.HisDateTime = GManData.mSeverTime;
				MCrossServerPVPUI.AddHistoryDataList(aHistory);
				GMsgWar.mData = iMsg.GetMsgToJsonType<TMissonResultType>(true);
				if (aUI != null)
					MGameSys.DoStartCoroutine(FightBattle(aUI, aFight == 1));
				break;
		}
	}

	/// <summary>
	/// The rivals of the reply; rows it leaves out get an empty name, which hides them.
	/// </summary>
	private static void SetRivals(ref TNetMsg iMsg)
	{
		TRivalData[] aRivalAy = iMsg.GetMsgToJsonType<TRivalData[]>(true) ?? new TRivalData[0];
		MCrossServerPVPUI.mRivalDataAy = new TRivalData[MCrossServerPVPUI.mMaxRecordCount];
		for (int i = 0; i < MCrossServerPVPUI.mRivalDataAy.Length; i++)
		{
			if (i < aRivalAy.Length)
				MCrossServerPVPUI.mRivalDataAy[i] = aRivalAy[i];
			else
				MCrossServerPVPUI.mRivalDataAy[i].Name = string.Empty;
		}
	}

	/// <summary>
	/// The fight's battle, or a history row's replayed (stage 0, the rival's soldiers as waves; GManData.mPVPKind, set
	/// by FightToGame or LookHistoryEvent, has it open with the VS intro), then back on the cross-server screen behind
	/// the loading overlay (ShowUI clears the fight flags and closes it) the leader cheers or falls as the server decided.
	/// </summary>
	private static IEnumerator FightBattle(MCrossServerPVPUI iUI, bool iWin)
	{
		GManData.bIsPVPFight = true;
		TFileWar.sNowWarID = 0;
		iUI.UnShow();
		yield return MGameSys.DoStartCoroutine(MMapChanSys.Self.ToGame());
		while (MMapChanSys.Self.mScene != EScene.Lobby)
			yield return null;
		MGameSys.Self.LoadingIsOpen();
		iUI.ToCrossServerPVP();
		yield return MGameSys.DoStartCoroutine(iUI.SetRivalInfo());
		yield return MGameSys.DoStartCoroutine(iUI.SetLeaderAnim(iWin ? eSangoAnim.Cheer : eSangoAnim.Die));
	}

	private static IEnumerator ToCrossServerPVP()
	{
		yield return MGameSys.DoStartCoroutine(TCrossServerPVPManager.Init());
		TCrossServerPVPManager.Self.mUI.ToCrossServerPVP();
		yield return MGameSys.DoStartCoroutine(TCrossServerPVPManager.Self.mUI.SetRivalInfo());
	}

	public static void Rec_GuildBoss_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aKind = iMsg.GetMsgToByte();
		MGuildBossUI aUI = MGuildBossUI.Self;
		switch (aKind)
		{
			case 1:
				byte aWho = iMsg.GetMsgToByte();
				if (aWho == 0)
				{
					MGuildBossUI.mPlayerAttack = false;
					break;
				}
				MGuildBossUI.mBossInjure = iMsg.GetMsgToDWord();
				SetGuildBossState(ref iMsg);
				if (aUI == null)
					break;
				if (aWho == 1)
					aUI.CDStart();
				aUI.SetRankData();
				MGameSys.DoStartCoroutine(aUI.SetBossBloodData());
				break;
			case 2:
				SetGuildBossState(ref iMsg);
				MGameSys.DoStartCoroutine(MLobbyMap.Self.ChangeMap(eMap.GuildBoss));
				break;
			case 4:
			case 7:
			case 8:
				SetGuildBossState(ref iMsg);
				if (aUI == null)
					break;
				aUI.SetRankData();
				aUI.SetBossBloodBar();
				aUI.ShowRankData(TGuildBossTime.BossStatus != TGuildBossTime.eBossStatus.Wait);
				if (MNpcManager.Self != null)
					MGameSys.DoStartCoroutine(MNpcManager.Self.BuildGuildBossPlayer());
				break;
			case 5:
				bool aBig = iMsg.GetMsgToByte() == 1;
				if (aUI == null)
					break;
				if (aBig)
					aUI.PlayBigEffect();
				else
					aUI.PlaySmallEffect();
				break;
		}
	}

	public static void Rec_WorldBoss_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aKind = iMsg.GetMsgToByte();
		byte aWho = aKind == 1 ? iMsg.GetMsgToByte() : (byte)0;
		if (aKind == 1 && aWho == 0)
		{
			MBossUI.mSelfAttack = false;
			return;
		}
		uint aInjure = aKind == 1 ? iMsg.GetMsgToDWord() : 0;
		MBossUI.mBossID = iMsg.GetMsgToWord();
		MBossUI.mBossHp = iMsg.GetMsgToDWord();
		MBossUI.mBossWeaponID = iMsg.GetMsgToWord();
		if (aKind == 2)
			MGameSys.DoStartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Boss));
		else if (TBossManager.Self != null)
			TBossManager.Self.mUI.Hit(aInjure, aWho == 1);
	}

	private static void SetGuildBossState(ref TNetMsg iMsg)
	{
		TGuildBossTime.eBossStatus aStatus = (TGuildBossTime.eBossStatus)iMsg.GetMsgToByte();
		TGuildBossTime.SetStatus(aStatus, iMsg.GetMsgToDWord());
		// Assigned whole through the property: it also marks the data received.
		MGuildBossUI.mBossData = new MGuildBossUI.TBossData(iMsg.GetMsgToWord(), iMsg.GetMsgToDWord(),
			iMsg.GetMsgToDWord(), iMsg.GetMsgToByte(), iMsg.GetMsgToWord());
		MGuildBossUI.mNowRank = iMsg.GetMsgToByte();
		MGuildBossUI.mNowAtkValue = iMsg.GetMsgToDWord();
		MGuildBossUI.TInjureRankData[] aRankAy = iMsg.GetMsgToJsonType<MGuildBossUI.TInjureRankData[]>(true)
			?? new MGuildBossUI.TInjureRankData[0];
		for (int i = 0; i < MGuildBossUI.mInjureRankData.Length; i++)
		{
			MGuildBossUI.mInjureRankData[i] = i < aRankAy.Length ? aRankAy[i]
				: new MGuildBossUI.TInjureRankData(i + 1, string.Empty, 0);
		}
		MNpcManager.mGBossPlayerManID = new List<uint>(iMsg.GetMsgToJsonType<uint[]>(true) ?? new uint[0]);
	}
}

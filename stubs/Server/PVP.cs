// Stand-in for the game's server: the PVP teams (GMsgSoliderItem.PVPTeamBuild and ChangePVPTeam), kept in the
// player's record, the guild boss (GMsgPVP.GuildBoss) and the world boss (GMsgPVP.WorldBoss), each one boss for all
// players of the server, each hit (and the guild boss's start and own attacks) pushed to the others on its map, the
// siege stage entry with an ally (GMsgWar.IntoSiegeWar), from the client's siege stage table (src/Bundles), which
// uses a challenge of the castle line's day and starts its cool-down, and the cross-server PVP
// (GMsgPVP.CrossServerPVP) against the other players of the server, who are also the siege's allies offered
// (GMsgPVP.SiegeAlly).
using System;
using System.Collections.Generic;

namespace Server
{
	public static class PVP
	{
		// Slots of an attack team and of the defence team.
		const int cAttackSlots = 5, cDefenceSlots = 10;
		// The guild boss: its monster (a lord of the monster table), HP, level and weapon, the seconds its fight
		// lasts, the damage of one attack for each soldier of the attack team used, and the milliseconds between the
		// boss's own attacks while it fights.
		const ushort cBossID = 1, cBossWeapon = 0;
		const uint cBossHP = 100000, cBossSec = 1800, cSoldierDamage = 1000;
		const int cBossAtkMs = 10000;
		const byte cBossLV = 30;
		// The world boss (GMsgPVP.WorldBoss), one for all players of the server: its monster, weapon and HP.
		const ushort cWorldBossID = 1004, cWorldBossWeapon = 0;
		const uint cWorldBossHP = 100000;
		// The cross-server rule of the day (MCrossServerPVPUI.GetRuleContent, 101-109) and the rivals shown.
		const byte cRule = 101;
		const int cMaxRivals = 5;
		// The cool-down (seconds) after a cross-server fight and after a siege fight of the castle line, and the
		// cross-server fights kept for the history.
		const uint cFightCD = 300, cSiegeCD = 300;
		const int cMaxHistory = 5;
		// The siege stage table, and the waves of a battle and monsters of a wave (as War's).
		const string cSiegeTable = "SangoGemPushMapWarC";
		const int cMaxWave = 10, cMaxWaveMonster = 5;

		/// <summary>
		/// A cross-server fight kept: its result and its battle (the rival's waves), which a replay plays again.
		/// </summary>
		public class TFight
		{
			public ePVPResult mResult;
			public TMissonResultType mBattle;
		}

		/// <summary>
		/// A player's castle line of the day: the siege fights (challenges) used less 5 for each pack bought, as the
		/// client's GManData.mChallengeNum counts them, and when the cool-down ends.
		/// </summary>
		public class TCastleDay
		{
			public DateTime mDay = DateTime.Today;
			public int mUsed;
			public DateTime mCDEnd;

			public uint CDLeft() { return Left(mCDEnd); }
		}

		// The whole seconds left until iEnd (0 once passed).
		static uint Left(DateTime iEnd) { return (uint)Math.Max(0, Math.Ceiling((iEnd - DateTime.Now).TotalSeconds)); }

		/// <summary>
		/// The session's castle line today (a new day's starts again).
		/// </summary>
		public static TCastleDay Castle(GameServer iServer, TSession iSession)
		{
			lock (iServer.mCastleDayAy)
			{
				TCastleDay aDay;
				if (!iServer.mCastleDayAy.TryGetValue(iSession.mAccount, out aDay) || aDay.mDay != DateTime.Today)
					iServer.mCastleDayAy[iSession.mAccount] = aDay = new TCastleDay();
				return aDay;
			}
		}

		/// <summary>
		/// The guild boss of a server: its state (TGuildBossTime.eBossStatus), HP, each player's damage, when its fight's
		/// time is out, and its own attacks (the timer and their count).
		/// </summary>
		class TBoss
		{
			public byte mStatus;
			public uint mHP = cBossHP;
			public readonly Dictionary<uint, uint> mDamage = new Dictionary<uint, uint>();
			public readonly Dictionary<uint, string> mNames = new Dictionary<uint, string>();
			public readonly List<uint> mOnMap = new List<uint>();
			public DateTime mEnd;
			public System.Threading.Timer mAttack;
			public int mAttacks;

			// The fight goes on; when the boss has fallen or its time is out, it is over (status 2).
			public bool Fights()
			{
				if (mStatus == 1 && (mHP == 0 || DateTime.Now >= mEnd)) mStatus = 2;
				return mStatus == 1;
			}

			// The state part of the replies (see GMsgPVP), for iPlayer.
			public TReply State(TReply iReply, TBaseType iPlayer)
			{
				var aRank = new List<uint>(mDamage.Keys);
				aRank.Sort((a, b) => mDamage[b].CompareTo(mDamage[a]));
				var aTop = new List<MGuildBossUI.TInjureRankData>();
				for (int i = 0; i < aRank.Count && i < 5; i++)
					aTop.Add(new MGuildBossUI.TInjureRankData(i + 1, mNames[aRank[i]], mDamage[aRank[i]]));
				uint aOwn;
				mDamage.TryGetValue(iPlayer.ManID, out aOwn);
				uint aLeft = Fights() ? (uint)Math.Ceiling((mEnd - DateTime.Now).TotalSeconds) : 0;
				return iReply.Byte(mStatus).DWord(aLeft).Word(cBossID).DWord(mHP).DWord(cBossHP)
					.Byte(cBossLV).Word(cBossWeapon).Byte((byte)(aRank.IndexOf(iPlayer.ManID) + 1)).DWord(aOwn)
					.Json(aTop.ToArray()).Json(mOnMap.ToArray());
			}
		}

		// Sends each other session on lobby map iMap (those who see that boss) the message iBody makes for it.
		static void PushMap(GameServer iServer, TSession iFrom, eMap iMap, byte iSubNo, Func<TSession, byte[]> iBody)
		{
			lock (iServer.mMaps)
				foreach (KeyValuePair<TSession, byte> aPair in iServer.mMaps)
					if (aPair.Value == (byte)iMap && aPair.Key != iFrom) iServer.Push(aPair.Key, GMsgPVP.cMsgNo, iSubNo, iBody(aPair.Key));
		}

		// The boss's attack while it fights, every third its big one, to those on its map (reply 5); the fight over,
		// the attacks stop.
		static void BossAttack(GameServer iServer, TBoss iBoss)
		{
			lock (iBoss)
			{
				if (!iBoss.Fights())
				{
					iBoss.mAttack.Dispose();
					return;
				}
				byte[] aBody = new TReply().Byte(5).Byte((byte)(++iBoss.mAttacks % 3 == 0 ? 1 : 0)).ToArray();
				PushMap(iServer, null, eMap.GuildBoss, GMsgPVP.cGuildBoss, x => aBody);
			}
		}

		// The player's attack team (PvPTeamIDX).
		static ushort[] Team(TBaseType iPlayer)
		{
			return (iPlayer.PvPTeamIDX == 1 ? iPlayer.PvPTeam2 : iPlayer.PvPTeamIDX == 2 ? iPlayer.PvPTeam3 : iPlayer.PvPTeam) ?? new ushort[0];
		}

		// A boss attack's damage: cSoldierDamage for each soldier of the player's attack team.
		static uint Damage(TBaseType iPlayer)
		{
			uint aHit = 0;
			foreach (ushort aSlot in Team(iPlayer))
				if (aSlot != 0) aHit += cSoldierDamage;
			return aHit;
		}

		// The fight power of the player's attack team, as the client counts a soldier's (GManData.GetPVPFightPower).
		static int Power(TBaseType iPlayer)
		{
			int aPower = 0;
			foreach (ushort aSlot in Team(iPlayer))
				if (aSlot != 0) aPower += GManData.GetPVPFightPower((TFMonsterData)iPlayer.ItemAy[aSlot - 1]);
			return aPower;
		}

		public static void Add(GameServer iServer)
		{
			// The soldiers' stats that the fight power counts: the client's monster table (a player started in this
			// process already has it).
			if (TFileMonster.Self == null)
			{
				new TFileMonster().mMonster = new TSortMgr<TFileMonsterDataC>();
				foreach (TFileMonsterDataC aRow in War.Table<TFileMonsterDataC>("SangoGemMonsterC", x => x.ID).Values)
					TFileMonster.Self.mMonster.Add(aRow.ID, aRow);
			}

			// GMsgSoliderItem.Send_PVPTeamBuild_Msg: byte kind (5, 7, 8 = attack team 1, 2, 3; 6 = defence team),
			// byte slot count, word each slot (ItemAy index plus one, 0 = empty). The team is saved when its slots
			// are as many as the team's and name his soldiers, each once (an attack team with its leader slot
			// filled): reply 1, kind; else 2, kind.
			iServer.On(GMsgSoliderItem.cMsgNo, GMsgSoliderItem.cPVPTeamBuild, (iSession, iBody) =>
			{
				byte aKind = iBody.ReadByte();
				ushort[] aTeam = new ushort[iBody.ReadByte()];
				for (int i = 0; i < aTeam.Length; i++)
					aTeam[i] = iBody.ReadUInt16();
				TBaseType aPlayer = iServer.Player(iSession);
				int aLength = aKind == 6 ? cDefenceSlots : cAttackSlots;
				bool aOk = (aKind == 5 || aKind == 6 || aKind == 7 || aKind == 8) && aTeam.Length == aLength
					&& (aKind == 6 || aTeam[0] != 0);
				for (int i = 0; aOk && i < aTeam.Length; i++)
					aOk = aTeam[i] <= aPlayer.ItemAy.Length && (aTeam[i] == 0 || aPlayer.ItemAy[aTeam[i] - 1].ID != 0
						&& System.Array.IndexOf(aTeam, aTeam[i]) == i);
				if (!aOk) return new TReply().Byte(2).Byte(aKind).ToArray();
				switch (aKind)
				{
					case 5: aPlayer.PvPTeam = aTeam; break;
					case 7: aPlayer.PvPTeam2 = aTeam; break;
					case 8: aPlayer.PvPTeam3 = aTeam; break;
					default: aPlayer.DBattleTeam = aTeam; break;
				}
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).Byte(aKind).ToArray();
			});

			// GMsgSoliderItem.Send_ChangePVPTeam_Msg: byte team (0-2). Reply 1, team (it becomes his attack team,
			// PvPTeamIDX), or 2, team for another number.
			iServer.On(GMsgSoliderItem.cMsgNo, GMsgSoliderItem.cChangePVPTeam, (iSession, iBody) =>
			{
				byte aIdx = iBody.ReadByte();
				if (aIdx > 2) return new TReply().Byte(2).Byte(aIdx).ToArray();
				TBaseType aPlayer = iServer.Player(iSession);
				aPlayer.PvPTeamIDX = aIdx;
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).Byte(aIdx).ToArray();
			});

			// GMsgPVP.Send_GuildBoss_Msg: byte kind. 2 enter (the player joins the boss's map), 3 leave (as does a
			// closed connection), 4 replay and 8 screen shown (the state again), 7 start (the client offers it to the
			// chairman, post 1; the boss's HP is full again, its fight lasts cBossSec and it attacks each cBossAtkMs;
			// told to the others on the boss's map), 1 attack (while the boss fights: each soldier of the player's
			// attack team hits cSoldierDamage, told to the others on the boss's map; at HP 0 the fight ends). Replies:
			// see GMsgPVP.
			TBoss aBoss = new TBoss();
			iServer.On(GMsgPVP.cMsgNo, GMsgPVP.cGuildBoss, (iSession, iBody) =>
			{
				byte aKind = iBody.ReadByte();
				TBaseType aPlayer = iServer.Player(iSession);
				TReply aReply = new TReply().Byte(aKind);
				lock (aBoss)
				{
					aBoss.mNames[aPlayer.ManID] = (string)aPlayer.Name;
					switch (aKind)
					{
						case 1:
							if (!aBoss.Fights()) return aReply.Byte(0).ToArray();
							uint aHit = System.Math.Min(Damage(aPlayer), aBoss.mHP);
							aBoss.mHP -= aHit;
							uint aSum;
							aBoss.mDamage.TryGetValue(aPlayer.ManID, out aSum);
							aBoss.mDamage[aPlayer.ManID] = aSum + aHit;
							PushMap(iServer, iSession, eMap.GuildBoss, GMsgPVP.cGuildBoss,
								x => aBoss.State(new TReply().Byte(1).Byte(2).DWord(aHit), iServer.Player(x)).ToArray());
							return aBoss.State(aReply.Byte(1).DWord(aHit), aPlayer).ToArray();
						case 3:
							aBoss.mOnMap.Remove(aPlayer.ManID);
							return aReply.ToArray();
						case 7:
							aBoss.mStatus = 1;
							aBoss.mHP = cBossHP;
							aBoss.mDamage.Clear();
							aBoss.mEnd = DateTime.Now.AddSeconds(cBossSec);
							aBoss.mAttack?.Dispose();
							aBoss.mAttack = new System.Threading.Timer(x => BossAttack(iServer, aBoss), null, cBossAtkMs, cBossAtkMs);
							PushMap(iServer, iSession, eMap.GuildBoss, GMsgPVP.cGuildBoss, x => aBoss.State(new TReply().Byte(7), iServer.Player(x)).ToArray());
							break;
						case 2:
							if (!aBoss.mOnMap.Contains(aPlayer.ManID)) aBoss.mOnMap.Add(aPlayer.ManID);
							break;
					}
					return aBoss.State(aReply, aPlayer).ToArray();
				}
			});
			iServer.Closed += iSession =>
			{
				TBaseType aPlayer;
				lock (iServer.mPlayers) if (iSession.mAccount.Length == 0 || !iServer.mPlayers.TryGetValue(iSession.mAccount, out aPlayer)) return;
				lock (aBoss) aBoss.mOnMap.Remove(aPlayer.ManID);
			};

			// GMsgPVP.Send_WorldBoss_Msg: byte kind. 2 enter, 1 attack (while the boss stands: as the guild boss's, its
			// damage off the HP the server's players share, told to the others on the boss's map). Replies: see GMsgPVP.
			uint[] aWorldHP = { cWorldBossHP };
			iServer.On(GMsgPVP.cMsgNo, GMsgPVP.cWorldBoss, (iSession, iBody) =>
			{
				byte aKind = iBody.ReadByte();
				TReply aReply = new TReply().Byte(aKind);
				lock (aWorldHP)
				{
					if (aKind == 1)
					{
						if (aWorldHP[0] == 0) return aReply.Byte(0).ToArray();
						uint aHit = System.Math.Min(Damage(iServer.Player(iSession)), aWorldHP[0]);
						aWorldHP[0] -= aHit;
						byte[] aOther = new TReply().Byte(1).Byte(2).DWord(aHit).Word(cWorldBossID).DWord(aWorldHP[0]).Word(cWorldBossWeapon).ToArray();
						PushMap(iServer, iSession, eMap.Boss, GMsgPVP.cWorldBoss, x => aOther);
						aReply.Byte(1).DWord(aHit);
					}
					return aReply.Word(cWorldBossID).DWord(aWorldHP[0]).Word(cWorldBossWeapon).ToArray();
				}
			});

			// GMsgWar.Send_IntoSiegeWar_Msg: word stage (NPID, a row of SangoGemPushMapWarC), byte automatic siege
			// with the ally. The fight uses a challenge of the castle line's day and starts its cool-down. Reply (Rec_IntoSiegeWar_Msg, the layout of Rec_IntoWar_Msg's battle): 1, 0 rounds,
			// the energy (word), the stage's waves (JSON TMissonResultType: one wave a foot-soldier group of WAAy
			// up to its first 0, then the boss); 2, GMsgWar.cNoPlay for a stage not in the table.
			Dictionary<int, TFilePushMapWarC> aSieges = War.Table<TFilePushMapWarC>(cSiegeTable, x => x.ID);
			Dictionary<int, TFileDMMonsterDataC> aGroups = War.Table<TFileDMMonsterDataC>("SangoGemDMMonsterC", x => x.ID);
			iServer.On(GMsgWar.cMsgNo, GMsgWar.cIntoSiegeWar, (iSession, iBody) =>
			{
				ushort aNPID = iBody.ReadUInt16();
				iBody.ReadByte();
				TBaseType aPlayer = iServer.Player(iSession);
				TFilePushMapWarC aStage;
				if (!aSieges.TryGetValue(aNPID, out aStage)) return new TReply().Byte(2).Byte(GMsgWar.cNoPlay).ToArray();
				var aData = new TMissonResultType { ID = aNPID, DataAy = new TMRMonsterType2[cMaxWave] };
				for (int i = 0; i < cMaxWave; i++)
					aData.DataAy[i].DataAy = new TMRMonsterType[cMaxWaveMonster];
				int aWave = 0;
				for (; aWave < aStage.WAAy.Length && aStage.WAAy[aWave] != 0; aWave++)
				{
					aData.DataAy[aWave].MK = 1;
					aData.DataAy[aWave].DataAy[0].ID = aStage.WAAy[aWave];
				}
				aData.DataAy[aWave].MK = 1;
				aData.DataAy[aWave].DataAy[0].ID = aStage.Boss;
				TCastleDay aDay = Castle(iServer, iSession);
				aDay.mUsed++;
				aDay.mCDEnd = DateTime.Now.AddSeconds(cSiegeCD);
				return new TReply().Byte(1).Byte(0).Word(aPlayer.Energy).Json(aData).ToArray();
			});

			// GMsgWar.Send_QuickRaid_Msg: no body. The player's siege stage (NPID) is cleared at once: he gets what its
			// waves' monsters give (War.Reward: money, experience, each group's soldier card). Reply
			// (Rec_QuickRaid_Msg): 1, the result (JSON TMissonResultSave); 2, GMsgWar.cNoPlay for a stage not in the
			// table.
			iServer.On(GMsgWar.cMsgNo, GMsgWar.cQuickRaid, (iSession, iBody) =>
			{
				TBaseType aPlayer = iServer.Player(iSession);
				TFilePushMapWarC aStage;
				if (!aSieges.TryGetValue(aPlayer.NPID, out aStage)) return new TReply().Byte(2).Byte(GMsgWar.cNoPlay).ToArray();
				int aWaveNum = System.Array.IndexOf(aStage.WAAy, (ushort)0);
				TMissonResultSave aResult = War.Reward(aStage.ID, aWaveNum < 0 ? aStage.WAAy.Length : aWaveNum, aStage.WAAy, aGroups);
				aPlayer.Money += aResult.MN;
				Messages.AddExp(ref aPlayer, aResult.EXP);
				foreach (TMissonResultItem aItem in aResult.ITAy)
				{
					System.Array.Resize(ref aPlayer.ItemAy, aPlayer.ItemAy.Length + 1);
					aPlayer.ItemAy[aPlayer.ItemAy.Length - 1] = new TSaveItem(true) { ID = aItem.ID, Lv = aItem.LV };
				}
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).Json(aResult).ToArray();
			});

			// GMsgPVP.Send_CrossServerPVP_Msg: byte kind, byte rival row, byte fight, byte history row. The rivals (JSON
			// TRivalData[]) are the other players, at most cMaxRivals, each with his attack team's leader. Kind 1
			// (enter): open 1, rule cRule, winnings 0, the cool-down left, the player's DSPVP (JSON), the rivals; kind 2
			// (leave): the kind alone. Kind 6 (fight rival row n, 1-based): refused (2) with no such rival or no
			// challenge left today (DSPVP.CHN against TCrossServerPVPTime.cDayChallengeNum); else the player wins
			// when his attack team's fight power is at least the rival's and then takes the rival's better rank (0 =
			// unranked); the challenge is used, the fight kept for the history (its last cMaxHistory), the cool-down
			// cFightCD starts; reply the result, the rank, the combos, winnings 0, the cool-down, the rivals, then the
			// battle (JSON TMissonResultType, stage 0: a wave for each soldier of the rival's attack team). Kind 4
			// (replay history row n, 1 = newest): the fight's ePVPResult (byte) and its battle, which plays again.
			Dictionary<uint, List<TFight>> aHistory = iServer.mCrossServerFightAy;
			iServer.On(GMsgPVP.cMsgNo, GMsgPVP.cCrossServerPVP, (iSession, iBody) =>
			{
				byte aKind = iBody.ReadByte();
				byte aRow = iBody.ReadByte();
				iBody.ReadByte();
				byte aHisRow = iBody.ReadByte();
				TBaseType aPlayer = iServer.Player(iSession);
				TReply aReply = new TReply().Byte(aKind);
				var aRivals = new List<TRivalData>();
				var aRivalPlayers = new List<TBaseType>();
				lock (iServer.mPlayers)
					foreach (TBaseType aOther in iServer.mPlayers.Values)
					{
						if (aOther.ManID == aPlayer.ManID || aRivals.Count == cMaxRivals) continue;
						var aRival = new TRivalData { Rank = aOther.DSPVP.PVPOrder, LV = aOther.LV, MainID = aOther.ManID, Name = (string)aOther.Name, GuildName = "" };
						if (aOther.PvPTeam != null && aOther.PvPTeam[0] != 0) aRival.MData = aOther.ItemAy[aOther.PvPTeam[0] - 1];
						aRivals.Add(aRival);
						aRivalPlayers.Add(aOther);
					}
				// A player who never fought has no combos yet: small, middle and big are 0.
				if (aPlayer.DSPVP.Combo == null) aPlayer.DSPVP.Combo = new ushort[3];
				List<TFight> aPast;
				lock (aHistory)
					if (!aHistory.TryGetValue(aPlayer.ManID, out aPast)) aHistory[aPlayer.ManID] = aPast = new List<TFight>();
				TFight aFight;
				switch (aKind)
				{
					case 1:
						DateTime aCDEnd;
						lock (iServer.mCrossServerCDAy) iServer.mCrossServerCDAy.TryGetValue(aPlayer.ManID, out aCDEnd);
						return aReply.Byte(1).Byte(cRule).Int(0).DWord(Left(aCDEnd)).Json(aPlayer.DSPVP).Json(aRivals.ToArray()).ToArray();
					case 4:
						lock (aPast) aFight = aPast[aPast.Count - aHisRow];
						lock (iServer.mCrossServerBattleAy) iServer.mCrossServerBattleAy[aPlayer.ManID] = aFight;
						return aReply.Byte((byte)aFight.mResult).Json(aFight.mBattle).ToArray();
					case 6:
						if (aRow < 1 || aRow > aRivals.Count || aPlayer.DSPVP.CHN >= TCrossServerPVPTime.cDayChallengeNum)
							return aReply.Byte(2).ToArray();
						TBaseType aFoe = aRivalPlayers[aRow - 1];
						bool aWin = Power(aPlayer) >= Power(aFoe);
						if (aWin && aFoe.DSPVP.PVPOrder != 0 && (aPlayer.DSPVP.PVPOrder == 0 || aFoe.DSPVP.PVPOrder < aPlayer.DSPVP.PVPOrder))
							aPlayer.DSPVP.PVPOrder = aFoe.DSPVP.PVPOrder;
						aPlayer.DSPVP.CHN++;
						iServer.Save(iSession, aPlayer);
						var aBattle = new TMissonResultType { DataAy = new TMRMonsterType2[cMaxWave] };
						for (int i = 0; i < cMaxWave; i++)
							aBattle.DataAy[i].DataAy = new TMRMonsterType[cMaxWaveMonster];
						int aWave = 0;
						foreach (ushort aSlot in aFoe.PvPTeam ?? new ushort[0])
							if (aSlot != 0)
							{
								aBattle.DataAy[aWave].MK = 1;
								aBattle.DataAy[aWave++].DataAy[0].ID = aFoe.ItemAy[aSlot - 1].ID;
							}
						aFight = new TFight { mResult = aWin ? ePVPResult.IWin : ePVPResult.IFailure, mBattle = aBattle };
						lock (aPast)
						{
							aPast.Add(aFight);
							if (aPast.Count > cMaxHistory) aPast.RemoveAt(0);
						}
						lock (iServer.mCrossServerBattleAy) iServer.mCrossServerBattleAy[aPlayer.ManID] = aFight;
						lock (iServer.mCrossServerCDAy) iServer.mCrossServerCDAy[aPlayer.ManID] = DateTime.Now.AddSeconds(cFightCD);
						return aReply.Byte((byte)(aWin ? 1 : 0)).DWord(aPlayer.DSPVP.PVPOrder).Json(aPlayer.DSPVP.Combo).Int(0)
							.DWord(cFightCD).Json(aRivals.ToArray()).Json(aBattle).ToArray();
				}
				return aReply.ToArray();
			});

			// GMsgPVP.Send_SiegeAlly_Msg: no body. The allies offered are the other players, at most cMaxRivals, each
			// with his name, level and attack team. Reply: JSON TFriendPVPTeamInfoData[].
			iServer.On(GMsgPVP.cMsgNo, GMsgPVP.cSiegeAlly, (iSession, iBody) =>
			{
				TBaseType aPlayer = iServer.Player(iSession);
				var aAllies = new List<TFriendPVPTeamInfoData>();
				lock (iServer.mPlayers)
					foreach (TBaseType aOther in iServer.mPlayers.Values)
					{
						if (aOther.ManID == aPlayer.ManID || aAllies.Count == cMaxRivals) continue;
						var aAlly = new TFriendPVPTeamInfoData(true) { Friend = new TFightFriendData(aOther.ManID, (string)aOther.Name, aOther.LV) };
						for (int i = 0; aOther.PvPTeam != null && i < aOther.PvPTeam.Length && i < aAlly.FMonsterAy.Length; i++)
							if (aOther.PvPTeam[i] != 0) aAlly.FMonsterAy[i] = new TFMonsterData(aOther.ItemAy[aOther.PvPTeam[i] - 1]);
						aAllies.Add(aAlly);
					}
				return new TReply().Json(aAllies.ToArray()).ToArray();
			});
		}
	}
}

// Stand-in for the game's server: the stage entries and sweeps (GMsgWar) and the fight team change
// (GMsgSoliderItem), answered from the client's tables in Bundles (src/Bundles) read with its row structs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Server
{
	public static class War
	{
		// Seconds of the cooldown a sweep starts (the client's PuzzleConst.ClearStageTime).
		const ushort cSweepCDSec = 600;
		// Waves of a battle (TMissonResultType.DataAy) and monsters of a wave, as the client's tutorial battles.
		const int cMaxWave = 10, cMaxWaveMonster = 5;

		public static void Add(GameServer iServer)
		{
			Dictionary<int, TFileWarDataC> aWars = Table<TFileWarDataC>("SangoGemNormalWarC", x => x.ID);
			Dictionary<int, TFileYYWarDataC> aYYWars = Table<TFileYYWarDataC>("SangoGemYYWarC", x => x.MID);
			Dictionary<int, TFileMissonBonusTimeC> aMissions = Table<TFileMissonBonusTimeC>("SangoGemMBonusTimeC", x => x.MID);
			Dictionary<int, TFileDMMonsterDataC> aGroups = Table<TFileDMMonsterDataC>("SangoGemDMMonsterC", x => x.ID);

			// GMsgSoliderItem.Send_ChangeTeam_Msg: byte team. Reply 1, team when the player has that team (it becomes
			// his fight team), else 2, team.
			iServer.On(GMsgSoliderItem.cMsgNo, GMsgSoliderItem.cChangeTeam, (iSession, iBody) =>
			{
				byte aTeam = iBody.ReadByte();
				TBaseType aPlayer = iServer.Player(iSession);
				if (aPlayer.TeamDataAy == null || aTeam >= aPlayer.TeamDataAy.Length) return new TReply().Byte(2).Byte(aTeam).ToArray();
				aPlayer.FightTeamIDX = aTeam;
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).Byte(aTeam).ToArray();
			});

			// GMsgWar's stage entries: int stage, then the sweep flag (1 = one round) or, for IntoNormalWarAuto, the
			// rounds. The stage's row (the YY table for 30000-39999) gives the energy each round takes and the
			// waves: one wave a foot-soldier group of WAAy, then the boss; a stage of 20000-39999 may be played
			// MUseNum times (its bonus-time row; the count is kept in BPSAy[UseIDX - 1]). A battle is answered
			// with its waves; a sweep pays each round what its waves' monsters give (SangoGemDMMonsterC: money,
			// experience, and the group's soldier card) at once. Reply layouts: see GMsgWar.
			GameServer.TOnMessage aEnter = (iSession, iBody) =>
			{
				int aWarID = iBody.ReadInt32();
				byte aRounds = iBody.ReadByte();
				int aTimes = Math.Max(1, (int)aRounds);
				int aEnergy, aWaveNum, aBoss = 0;
				ushort[] aWaveAy;
				if (aWarID >= 30000 && aWarID < 40000)
				{
					TFileYYWarDataC aRow = aYYWars[aWarID];
					aEnergy = aRow.ENG; aWaveNum = aRow.WAN; aWaveAy = aRow.WAAy;
				}
				else
				{
					TFileWarDataC aRow = aWars[aWarID];
					aEnergy = aRow.ENG; aWaveNum = aRow.WAN; aWaveAy = aRow.WAAy; aBoss = aRow.Boss;
				}

				TBaseType aPlayer = iServer.Player(iSession);
				if (aPlayer.Energy < aEnergy * aTimes) return new TReply().Byte(2).Byte(GMsgWar.cNoEnergy).ToArray();
				TFileMissonBonusTimeC aMission;
				aMissions.TryGetValue(aWarID, out aMission);
				bool aLimited = aWarID >= 20000 && aWarID < 40000;
				if (aLimited && aPlayer.BPSAy[aMission.UseIDX - 1].Count + aTimes > aMission.MUseNum)
					return new TReply().Byte(2).Byte(GMsgWar.cNoPlay).ToArray();
				aPlayer.Energy -= (ushort)(aEnergy * aTimes);

				if (aRounds == 0)
				{
					// A boss-war stage's battle uses an attempt of its fight mark.
					if (aWarID >= 50000 && aWarID < 60000)
						lock (iServer.mLubuFightAy)
						{
							byte[] aUsedAy;
							if (!iServer.mLubuFightAy.TryGetValue(iSession.mAccount, out aUsedAy))
								iServer.mLubuFightAy[iSession.mAccount] = aUsedAy = new byte[Messages.cLubuMarkNum];
							aUsedAy[aWars[aWarID].WarFightMark - 1]++;
						}
					iServer.Save(iSession, aPlayer);
					return new TReply().Byte(1).Byte(0).Word(aPlayer.Energy).Json(Waves(aWarID, aWaveNum, aWaveAy, aBoss)).ToArray();
				}
				var aResultAy = new TMissonResultSave[aRounds];
				for (int i = 0; i < aRounds; i++)
				{
					aResultAy[i] = Reward(aWarID, aWaveNum, aWaveAy, aGroups);
					aPlayer.Money += aResultAy[i].MN;
					Messages.AddExp(ref aPlayer, aResultAy[i].EXP);
					foreach (TMissonResultItem aItem in aResultAy[i].ITAy)
					{
						Array.Resize(ref aPlayer.ItemAy, aPlayer.ItemAy.Length + 1);
						aPlayer.ItemAy[aPlayer.ItemAy.Length - 1] = new TSaveItem(true) { ID = aItem.ID, Lv = aItem.LV };
					}
					// The stage's group reaches its level, and a limited stage counts the play (TFileWar.Clearance).
					if (aMission.Group != 0 && aMission.GroupLv != 0 && aPlayer.ClearStageAy != null && aMission.Group <= aPlayer.ClearStageAy.Length &&
						aPlayer.ClearStageAy[aMission.Group - 1] < aMission.GroupLv)
						aPlayer.ClearStageAy[aMission.Group - 1] = aMission.GroupLv;
					if (aLimited && aPlayer.BPSAy[aMission.UseIDX - 1].WID == aWarID)
						aPlayer.BPSAy[aMission.UseIDX - 1].Count++;
				}
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).Byte(aRounds).Word(aPlayer.Energy).Json(aResultAy).Word(cSweepCDSec).ToArray();
			};
			iServer.On(GMsgWar.cMsgNo, GMsgWar.cIntoNormalWar, aEnter);
			iServer.On(GMsgWar.cMsgNo, GMsgWar.cIntoYYWar, aEnter);
			iServer.On(GMsgWar.cMsgNo, GMsgWar.cIntoLubuWar, aEnter);
			iServer.On(GMsgWar.cMsgNo, GMsgWar.cIntoNormalWarAuto, aEnter);
		}

		/// <summary>
		/// The battle's waves: wave i holds the foot-soldier group WAAy[i] (i below iWaveNum), then the boss.
		/// </summary>
		static TMissonResultType Waves(int iWarID, int iWaveNum, ushort[] iWaveAy, int iBoss)
		{
			var aData = new TMissonResultType { ID = iWarID, DataAy = new TMRMonsterType2[cMaxWave] };
			for (int i = 0; i < cMaxWave; i++)
				aData.DataAy[i].DataAy = new TMRMonsterType[cMaxWaveMonster];
			for (int i = 0; i < iWaveNum; i++)
			{
				aData.DataAy[i].MK = 1;
				aData.DataAy[i].DataAy[0].ID = iWaveAy[i];
			}
			if (iBoss != 0)
			{
				aData.DataAy[iWaveNum].MK = 1;
				aData.DataAy[iWaveNum].DataAy[0].ID = iBoss;
			}
			return aData;
		}

		/// <summary>
		/// One round of a sweep: the money and experience of the waves' monsters, and each group's soldier card
		/// (its first monster's IID at level ILV).
		/// </summary>
		internal static TMissonResultSave Reward(int iWarID, int iWaveNum, ushort[] iWaveAy, Dictionary<int, TFileDMMonsterDataC> iGroups)
		{
			var aResult = new TMissonResultSave { WID = iWarID };
			var aItemAy = new List<TMissonResultItem>();
			for (int i = 0; i < iWaveNum; i++)
			{
				TFileDMMonsterDataC aGroup = iGroups[iWaveAy[i]];
				foreach (TFileDMonsterDataC aMonster in aGroup.MDataAy)
				{
					aResult.MN += aMonster.MN;
					aResult.EXP += aMonster.EXP;
				}
				if (aGroup.MDataAy[0].IID != 0)
					aItemAy.Add(new TMissonResultItem { ID = aGroup.MDataAy[0].IID, LV = aGroup.MDataAy[0].ILV });
			}
			aResult.ITAy = aItemAy.ToArray();
			return aResult;
		}

		/// <summary>
		/// A table of Bundles/iName/iName.xml (an XmlSerializer array of the client's row struct) by its key.
		/// </summary>
		internal static Dictionary<int, T> Table<T>(string iName, Func<T, int> iKey)
		{
			var aTable = new Dictionary<int, T>();
			using (var aFile = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Bundles", iName, iName + ".xml")))
				foreach (T aRow in (T[])new XmlSerializer(typeof(T[])).Deserialize(aFile))
					aTable[iKey(aRow)] = aRow;
			return aTable;
		}
	}
}

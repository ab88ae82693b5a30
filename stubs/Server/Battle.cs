// Stand-in for the game's server: the battle's waves and its end (GMsgWar WarFight and WarEnd). The board is not
// part of the project, so a wave is resolved by fight power: the team's (the client's count) against the stage's
// (its row's Power), and the progress a won stage makes is kept as the client's TFileWar.Clearance counts it.
using System;
using System.Collections.Generic;

namespace Server
{
	public static class Battle
	{
		// Combos a team as strong as the stage makes (rank 1 of the combo counter); a stronger team makes more.
		const int cEvenCombo = 5;
		// The main-story and event kinds of the war table (TFileWarDataC.WKD).
		const byte cMainStory = 1, cEvent = 7;
		// The tutorial battles the client builds itself (MWarConfirmUI), and the GameMark bit their end sets.
		const int cFirstTutorial = 9001, cLastTutorial = 9002, cTutorialMark = 1;

		public static void Add(GameServer iServer)
		{
			Dictionary<int, TFileWarDataC> aWars = War.Table<TFileWarDataC>("SangoGemNormalWarC", x => x.ID);
			Dictionary<int, TFileYYWarDataC> aYYWars = War.Table<TFileYYWarDataC>("SangoGemYYWarC", x => x.MID);
			Dictionary<int, TFileMissonBonusTimeC> aMissions = War.Table<TFileMissonBonusTimeC>("SangoGemMBonusTimeC", x => x.MID);
			Dictionary<int, TFilePushMapWarC> aPushMaps = War.Table<TFilePushMapWarC>("SangoGemPushMapWarC", x => x.ID);

			// WarFight: int stage, byte wave, int fight power. Reply 1, then 1 won or 2 fallen (a team weaker than
			// the stage's Power, a siege stage's FRM; in a cross-server fight, stage 0, a fight PVP decided lost, fought
			// or replayed), then the combos:
			// cEvenCombo per the stage's power in the team's, at most the counter's most.
			iServer.On(GMsgWar.cMsgNo, GMsgWar.cWarFight, (iSession, iBody) =>
			{
				int aWarID = iBody.ReadInt32();
				iBody.ReadByte();
				int aPower = iBody.ReadInt32();
				int aStage = aWarID >= 30000 && aWarID < 40000 ? (aYYWars.ContainsKey(aWarID) ? aYYWars[aWarID].Power : 0)
					: (aWars.ContainsKey(aWarID) ? aWars[aWarID].Power : 0);
				if (aWarID > 40000 && aPushMaps.ContainsKey(aWarID)) aStage = aPushMaps[aWarID].FRM;
				PVP.TFight aPVP;
				if (aWarID == 0 && iServer.mCrossServerBattleAy.TryGetValue(iServer.Player(iSession).ManID, out aPVP))
					aPower = aPVP.mResult == ePVPResult.IFailure ? -1 : aPower;
				if (aPower < aStage) return new TReply().Byte(1).Byte(GMsgWar.cWaveLost).Byte(0).ToArray();
				int aCombo = aStage == 0 ? PuzzleConst.MaxCombo : Math.Min(PuzzleConst.MaxCombo, aPower * cEvenCombo / aStage);
				return new TReply().Byte(1).Byte(GMsgWar.cWaveWon).Byte((byte)aCombo).ToArray();
			});

			// WarEnd: int stage, byte won. Reply 1. A tutorial battle's end marks the tutorial played. A won stage: its group reaches its level, a limited stage
			// (20000-39999) counts the play, an event stage moves SFID on, the main story's frontier NFID moves on,
			// a siege stage (40001 and up) moves NPID along the normal push maps, and NPID2 with it to the furthest reached.
			iServer.On(GMsgWar.cMsgNo, GMsgWar.cWarEnd, (iSession, iBody) =>
			{
				int aWarID = iBody.ReadInt32();
				bool aWin = iBody.ReadByte() == 1;
				TBaseType aPlayer = iServer.Player(iSession);
				if (aWarID >= cFirstTutorial && aWarID <= cLastTutorial) GMark.Is(ref aPlayer.GameMark, cTutorialMark, true);
				else if (aWin && aWarID > 40000 && aPushMaps.ContainsKey(aPlayer.NPID))
				{
					int aNext = aPushMaps[aPlayer.NPID].NID;
					if (!aPushMaps.ContainsKey(aNext) || aPushMaps[aNext].Kind == (byte)E_PushMapKind.Normal)
						aPlayer.NPID = (ushort)(aNext == 0 ? 40001 : aNext);
					// The furthest siege stage reached: the stages before it are passed (the auto siege's rule).
					aPlayer.NPID2 = Math.Max(aPlayer.NPID2, aPlayer.NPID);
				}
				else if (aWin)
				{
					TFileMissonBonusTimeC aMission;
					aMissions.TryGetValue(aWarID, out aMission);
					if (aMission.Group != 0 && aMission.GroupLv != 0 && aPlayer.ClearStageAy != null && aMission.Group <= aPlayer.ClearStageAy.Length &&
						aPlayer.ClearStageAy[aMission.Group - 1] < aMission.GroupLv)
						aPlayer.ClearStageAy[aMission.Group - 1] = aMission.GroupLv;
					if (aWarID >= 20000 && aWarID < 40000)
					{
						if (aPlayer.BPSAy[aMission.UseIDX - 1].WID == aWarID) aPlayer.BPSAy[aMission.UseIDX - 1].Count++;
					}
					else if (aWars.ContainsKey(aWarID) && aWars[aWarID].WKD == cEvent)
					{
						if (aWarID >= aPlayer.SFID) aPlayer.SFID = (ushort)aWars[aWarID].NID;
					}
					else if (aWarID == aPlayer.NFID && aWars.ContainsKey(aWarID) && aWars.ContainsKey(aWars[aWarID].NID) &&
						aWars[aWars[aWarID].NID].WKD == cMainStory)
						aPlayer.NFID = (ushort)aWars[aWarID].NID;
				}
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).ToArray();
			});
		}
	}
}

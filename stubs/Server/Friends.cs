// Stand-in for the game server's friend help lists: the rank players (GMsgFriend) kept as each session's
// strangers, and the helpers and last clears that GMsgCommon's GetPlayerData sends from them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server
{
	/// <summary>
	/// The rank players handler and the friend help's lists.
	/// </summary>
	public static class Friends
	{
		// Teams of a last clear record, and soldiers of a team.
		const int cPassStageTeams = 3, cTeamSoldiers = 5;
		// The stand-in's fight power of a soldier: per level and per bonus point.
		const int cPowerPerLv = 100, cPowerPerBonus = 10;
		// The strangers each session's last rank players request kept (ManIDs, nearest level first).
		static readonly Dictionary<TSession, List<uint>> sStrangers = new Dictionary<TSession, List<uint>>();

		public static void Add(GameServer iServer)
		{
			// GMsgFriend.Send_GetRankPlayers_Msg: word count. The other players with a fight team, not the
			// sender's friends, nearest to his level first (then by ManID); the first count are kept as his
			// strangers. Reply: how many were kept (word).
			iServer.On(GMsgFriend.cMsgNo, GMsgFriend.cGetRankPlayers, (iSession, iBody) =>
			{
				int aCount = iBody.ReadUInt16();
				TBaseType aMe = iServer.Player(iSession);
				List<uint> aKept;
				lock (iServer.mPlayers)
					aKept = iServer.mPlayers.Values
						.Where(x => x.ManID != aMe.ManID && !IsFriend(aMe, x.ManID) && Leader(x) != null)
						.OrderBy(x => Math.Abs(x.LV - aMe.LV)).ThenBy(x => x.ManID)
						.Take(aCount).Select(x => x.ManID).ToList();
				lock (sStrangers) sStrangers[iSession] = aKept;
				return new TReply().Word((ushort)aKept.Count).ToArray();
			});

			iServer.Closed += iSession => { lock (sStrangers) sStrangers.Remove(iSession); };
		}

		/// <summary>
		/// The helpers of the session's strangers (none before a rank players request).
		/// </summary>
		public static List<TFMonsterInfoData> Strangers(GameServer iServer, TSession iSession)
		{
			List<uint> aKept;
			lock (sStrangers)
				if (!sStrangers.TryGetValue(iSession, out aKept)) aKept = new List<uint>();
			return Helpers(iServer, aKept);
		}

		/// <summary>
		/// The helpers of the session player's friends (FriendAy).
		/// </summary>
		public static List<TFMonsterInfoData> FriendHelpers(GameServer iServer, TSession iSession)
		{
			TBaseType aMe = iServer.Player(iSession);
			return Helpers(iServer, aMe.FriendAy == null ? new List<uint>() : aMe.FriendAy.Select(x => x.ManID).ToList());
		}

		/// <summary>
		/// The last clears of the session player's next stage (NFID): the teams of the players past it, the
		/// stand-in taking the latest login for the latest clear; TeamDataAy null when nobody is past it.
		/// </summary>
		public static TClearMLookData PassStage(GameServer iServer, TSession iSession)
		{
			TBaseType aMe = iServer.Player(iSession);
			TMissonTeamData[] aTeamAy;
			lock (iServer.mPlayers)
				aTeamAy = iServer.mPlayers.Values
					.Where(x => x.ManID != aMe.ManID && x.NFID > aMe.NFID && Leader(x) != null)
					.OrderByDescending(x => x.KeepData.LoginTime.DotNETDateTime)
					.Take(cPassStageTeams).Select(Team).ToArray();
			return new TClearMLookData { TeamDataAy = aTeamAy.Length == 0 ? null : aTeamAy };
		}

		static bool IsFriend(TBaseType iPlayer, uint iManID)
		{
			return iPlayer.FriendAy != null && iPlayer.FriendAy.Any(x => x.ManID == iManID);
		}

		// The players' helpers, in the order of iManIDs (players gone or without a team left out).
		static List<TFMonsterInfoData> Helpers(GameServer iServer, List<uint> iManIDs)
		{
			var aHelpers = new List<TFMonsterInfoData>();
			lock (iServer.mPlayers)
				foreach (uint aID in iManIDs)
					foreach (TBaseType aPlayer in iServer.mPlayers.Values)
						if (aPlayer.ManID == aID && Leader(aPlayer) != null) aHelpers.Add(Helper(aPlayer));
			return aHelpers;
		}

		// The soldiers of the player's fight team, in team order (null when the team is empty).
		static List<TSaveItem> TeamSoldiers(TBaseType iPlayer)
		{
			if (iPlayer.TeamDataAy == null || iPlayer.ItemAy == null) return null;
			List<TSaveItem> aSoldiers = iPlayer.TeamDataAy[iPlayer.FightTeamIDX].DataAy
				.Where(x => x > 0 && x <= iPlayer.ItemAy.Length).Select(x => iPlayer.ItemAy[x - 1]).ToList();
			return aSoldiers.Count == 0 ? null : aSoldiers;
		}

		static TSaveItem? Leader(TBaseType iPlayer)
		{
			List<TSaveItem> aSoldiers = TeamSoldiers(iPlayer);
			return aSoldiers == null ? (TSaveItem?)null : aSoldiers[0];
		}

		static TSaveEItem Equip(TBaseType iPlayer, ushort iRef)
		{
			return iRef == 0 ? new TSaveEItem() : iPlayer.EItemAy[iRef - 1];
		}

		/// <summary>
		/// A player as a helper: his id, name and level, and the leader of his fight team with its equipment.
		/// </summary>
		public static TFMonsterInfoData Helper(TBaseType iPlayer)
		{
			TSaveItem aLeader = Leader(iPlayer).Value;
			var aMonster = new TFMonsterData(aLeader.ID, aLeader.Lv, aLeader.NSkillLv, aLeader.HPLv, aLeader.RHPLv, aLeader.ATKLv,
				aLeader.HpBonus, aLeader.AtkBonus, aLeader.RhpBonus);
			aMonster.FWP = aLeader.FWP;
			aMonster.EMK = aLeader.EMK;
			aMonster.Mark = aLeader.Mark;
			aMonster.Mark2 = aLeader.Mark2;
			for (int i = 0; i < aMonster.EDataAy.Length && aLeader.EquipAy != null && i < aLeader.EquipAy.Length; i++)
				aMonster.EDataAy[i] = Equip(iPlayer, aLeader.EquipAy[i]);
			aMonster.Equip2 = Equip(iPlayer, aLeader.Equip2);
			return new TFMonsterInfoData { Friend = new TFightFriendData(iPlayer.ManID, (string)iPlayer.Name, iPlayer.LV), FMonster = aMonster };
		}

		/// <summary>
		/// A player's fight team as a clear record: its first soldiers with their equipment, his name, his last
		/// login as the clear time, and the stand-in's fight power.
		/// </summary>
		static TMissonTeamData Team(TBaseType iPlayer)
		{
			var aTeam = new TMissonTeamData { MDataAy = new TMMonsterData[cTeamSoldiers], ClearTime = iPlayer.KeepData.LoginTime, PlayerName = iPlayer.Name, Tmp = new byte[14] };
			List<TSaveItem> aSoldiers = TeamSoldiers(iPlayer);
			for (int i = 0; i < cTeamSoldiers; i++)
			{
				var aData = new TMMonsterData { EquipAy = new TMMEquipData[4], Tmp = new byte[4] };
				if (i < aSoldiers.Count)
				{
					TSaveItem aItem = aSoldiers[i];
					aData.ID = aItem.ID;
					aData.LV = aItem.Lv;
					aData.NSkillLv = aItem.NSkillLv;
					aData.ASkillLv = aItem.ASkillLv;
					aData.FWP = aItem.FWP;
					aData.EMK = aItem.EMK;
					aData.Mark = aItem.Mark;
					aData.HpBonus = aItem.HpBonus;
					aData.AtkBonus = aItem.AtkBonus;
					aData.RhpBonus = aItem.RhpBonus;
					for (int j = 0; aItem.EquipAy != null && j < aItem.EquipAy.Length; j++)
						aData.EquipAy[j] = MEquip(Equip(iPlayer, aItem.EquipAy[j]));
					aData.Equip2nd = MEquip(Equip(iPlayer, aItem.Equip2));
					aTeam.FightPower += aItem.Lv * cPowerPerLv + (aItem.HpBonus + aItem.AtkBonus + aItem.RhpBonus) * cPowerPerBonus;
				}
				aTeam.MDataAy[i] = aData;
			}
			return aTeam;
		}

		static TMMEquipData MEquip(TSaveEItem iEquip)
		{
			return new TMMEquipData { ID = iEquip.ID, AddLv = iEquip.AddLv, SLv = iEquip.SLv, Mark = iEquip.Mark, Tmp = new byte[3] };
		}
	}
}

// Stand-in for the game server's guild: one guild that every player asking for its data joins (the first one leads
// it), with its level, granary, members and the progress of its buildings, answered to the client's GMsgGuild.
// A building's level is kept in each member's player record (ATKLV weapon, HPLV pharmacy, RHPLV military, ENGLV
// wine), as the client reads it; the guild's tables come from the client's Bundles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Server
{
	/// <summary>
	/// The guild and its GMsgGuild handlers; a test may set its fields (under a lock on it).
	/// </summary>
	public class Guild
	{
		// A member's own granary when he joins: 2000, the 100 each of one day's 20 contributions
		// (SangoGemGuildBuildTimes); nothing of the stand-in fills it again.
		public const int cStartGranary = 2000;
		// The highest building level, and the contributions a player may make a day.
		const int cMaxLv = 10, cMaxBuild = 20;

		public ushort mID = 1;
		public string mName = "Guild";
		public byte mLV = 1;
		public int mGranary = 3000;
		public int mContribution;
		public int mChairManID;
		public readonly List<TMemberType> mMembers = new List<TMemberType>();
		// The buildings' progress, by eBuildingKind.
		public readonly int[] mExp = new int[5];

		public static void Add(GameServer iServer)
		{
			Guild aGuild = iServer.mGuild;
			Dictionary<int, TGuildUpgradeData> aLevels = Table<TGuildUpgradeData>("SangoGemGuild", x => x.LV);
			Dictionary<int, TGuildBuildTimesData> aTimes = Table<TGuildBuildTimesData>("SangoGemGuildBuildTimes", x => x.BuildNumber);

			// GMsgGuild.Send_GuildData_Msg: the guild (the asker joins it) and the buildings' progress.
			iServer.On(GMsgGuild.cMsgNo, GMsgGuild.cGuildData, (iSession, iBody) =>
			{
				TBaseType aPlayer = iServer.Player(iSession);
				lock (aGuild)
				{
					aGuild.Join(aPlayer);
					TReply aReply = new TReply().Json(aGuild.Data(iServer));
					for (int k = (int)eBuildingKind.Weapon; k <= (int)eBuildingKind.Wine; k++)
						aReply.Int(aGuild.mExp[k]);
					return aReply.ToArray();
				}
			});

			// GMsgGuild.Send_GuildBuild_Msg: byte op, byte building. Op 1 (contribute) takes the row of the player's
			// next contribution: its money, diamonds and granary from his own; the building's progress rises by that
			// granary, the contribution of the player and the guild by BuildContribute. Op 2 (upgrade, chairman only)
			// takes the next level's BuildUpgradeGranary from the guild's granary, empties the progress and raises the
			// building in every member's record. A building at level 0 or 10 counts as complete. Reply: see GMsgGuild.
			iServer.On(GMsgGuild.cMsgNo, GMsgGuild.cGuildBuild, (iSession, iBody) =>
			{
				byte aOp = iBody.ReadByte();
				byte aKind = iBody.ReadByte();
				TBaseType aPlayer = iServer.Player(iSession);
				lock (aGuild)
				{
					int aMember = aGuild.Join(aPlayer);
					TMemberType aRow = aGuild.mMembers[aMember];
					byte aLv = Level(aPlayer, aKind);
					bool aFull = aLv == 0 || aLv >= cMaxLv || aGuild.mExp[aKind] >= Target(aLevels[aLv + 1], aKind);
					bool aDone = false;
					if (aOp == 1)
					{
						TGuildBuildTimesData aCost;
						if (aLv < cMaxLv && aPlayer.OrgBCount < cMaxBuild && !aFull && aTimes.TryGetValue(aPlayer.OrgBCount + 1, out aCost)
							&& aPlayer.Money >= aCost.BuildMoney && aRow.mAllGranary >= aCost.BuildGranary && (long)aPlayer.KeepData.Diamond >= aCost.BuildDiamond)
						{
							aPlayer.Money -= aCost.BuildMoney;
							aPlayer.KeepData.Diamond -= (uint)aCost.BuildDiamond;
							aPlayer.OrgBCount++;
							aRow.mAllGranary -= aCost.BuildGranary;
							aRow.mContribution += aCost.BuildContribute;
							aGuild.mMembers[aMember] = aRow;
							aGuild.mContribution += aCost.BuildContribute;
							aGuild.mExp[aKind] += aCost.BuildGranary;
							iServer.Save(iSession, aPlayer);
							aDone = true;
						}
					}
					else if (aOp == 2 && aGuild.mChairManID == (int)aPlayer.ManID && aLv < cMaxLv && aFull && aLv < aGuild.mLV
						&& aGuild.mGranary >= aLevels[aLv + 1].BuildUpgradeGranary)
					{
						aGuild.mGranary -= aLevels[aLv + 1].BuildUpgradeGranary;
						aGuild.mExp[aKind] = 0;
						aGuild.Raise(iServer, aKind, (byte)(aLv + 1));
						aPlayer = iServer.Player(iSession);
						aDone = true;
					}
					TReply aReply = new TReply().Byte(aOp).Byte(aKind).Byte((byte)(aDone ? 1 : 0)).Int(aPlayer.Money).DWord(aPlayer.KeepData.Diamond)
						.Json(aGuild.Data(iServer));
					if (aDone && aOp == 1) aReply.Byte(aPlayer.OrgBCount).Int(aGuild.mExp[aKind]);
					if (aDone && aOp == 2) aReply.Byte((byte)(aLv + 1));
					return aReply.ToArray();
				}
			});
		}

		/// <summary>
		/// The player's row in mMembers, added (with cStartGranary) when he is not in yet; with no chairman he
		/// becomes it (post 1).
		/// </summary>
		int Join(TBaseType iPlayer)
		{
			int aIdx = mMembers.FindIndex(x => x.mManID == (int)iPlayer.ManID);
			if (aIdx >= 0) return aIdx;
			if (mChairManID == 0) mChairManID = (int)iPlayer.ManID;
			mMembers.Add(new TMemberType { mManID = (int)iPlayer.ManID, mPost = (byte)(mChairManID == (int)iPlayer.ManID ? 1 : 0), mAllGranary = cStartGranary, mLevel = iPlayer.LV });
			return mMembers.Count - 1;
		}

		/// <summary>
		/// The guild as the client reads it; the members carry their names and leaders of now, online while logged in.
		/// </summary>
		TGangDataType Data(GameServer iServer)
		{
			TMemberType[] aMembers = mMembers.ToArray();
			lock (iServer.mPlayers)
				foreach (KeyValuePair<string, TBaseType> aPair in iServer.mPlayers)
					for (int i = 0; i < aMembers.Length; i++)
						if (aMembers[i].mManID == (int)aPair.Value.ManID)
						{
							aMembers[i].mName = (string)aPair.Value.Name;
							aMembers[i].mMData = Friends.Helper(aPair.Value).FMonster;
							aMembers[i].mOnline = (byte)(iServer.Online(aPair.Key) ? 1 : 0);
						}
			return new TGangDataType { ID = mID, LV = mLV, Name = mName, Member = aMembers, Granary = mGranary, Contribution = mContribution, ChairManID = mChairManID };
		}

		/// <summary>
		/// Sets the building's level in every member's record.
		/// </summary>
		void Raise(GameServer iServer, byte iKind, byte iLv)
		{
			lock (iServer.mPlayers)
				foreach (string aAccount in new List<string>(iServer.mPlayers.Keys))
				{
					TBaseType aPlayer = iServer.mPlayers[aAccount];
					if (mMembers.FindIndex(x => x.mManID == (int)aPlayer.ManID) < 0) continue;
					switch ((eBuildingKind)iKind)
					{
						case eBuildingKind.Weapon: aPlayer.ATKLV = iLv; break;
						case eBuildingKind.Pharmacy: aPlayer.HPLV = iLv; break;
						case eBuildingKind.Military: aPlayer.RHPLV = iLv; break;
						case eBuildingKind.Wine: aPlayer.ENGLV = iLv; break;
					}
					iServer.mPlayers[aAccount] = aPlayer;
				}
		}

		static byte Level(TBaseType iPlayer, byte iKind)
		{
			switch ((eBuildingKind)iKind)
			{
				case eBuildingKind.Weapon: return iPlayer.ATKLV;
				case eBuildingKind.Pharmacy: return iPlayer.HPLV;
				case eBuildingKind.Military: return iPlayer.RHPLV;
				case eBuildingKind.Wine: return iPlayer.ENGLV;
			}
			return cMaxLv;
		}

		// The progress a building needs at the level below iRow's.
		static int Target(TGuildUpgradeData iRow, byte iKind)
		{
			switch ((eBuildingKind)iKind)
			{
				case eBuildingKind.Weapon: return iRow.WeaponGranary;
				case eBuildingKind.Pharmacy: return iRow.PharmacyGranary;
				case eBuildingKind.Military: return iRow.MilitaryGranary;
				default: return iRow.WineGranary;
			}
		}

		static Dictionary<int, T> Table<T>(string iName, Func<T, int> iKey)
		{
			var aTable = new Dictionary<int, T>();
			using (var aFile = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Bundles", iName, iName + ".xml")))
				foreach (T aRow in (T[])new XmlSerializer(typeof(T[])).Deserialize(aFile))
					aTable[iKey(aRow)] = aRow;
			return aTable;
		}
	}
}

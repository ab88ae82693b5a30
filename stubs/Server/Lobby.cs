// Stand-in for the game server's lobby: which lobby map each connected player shows, answered to the client's
// GMsgLobby enter-map message, and the pushes that tell the others on a map who comes and goes.
using System.Collections.Generic;

namespace Server
{
	/// <summary>
	/// The lobby maps' players: the enter-map handler and the pushes to the others on a map.
	/// </summary>
	public static class Lobby
	{
		public static void Add(GameServer iServer)
		{
			// The map (eMap) each session shows.
			var aMaps = iServer.mMaps;

			// GMsgLobby.Send_EnterMap_Msg: byte map. Reply: the players on that map, the sender too (JSON
			// TPlayerData[]), after the system's weather (Weather: byte). Those on the map he leaves are told he
			// left, those on the new one that he came.
			iServer.On(GMsgLobby.cMsgNo, GMsgLobby.cEnterMap, (iSession, iBody) =>
			{
				byte aMap = iBody.ReadByte();
				byte[] aCome = new TReply().Json(Presence(iServer.Player(iSession))).ToArray();
				var aHere = new List<TPlayerData>();
				lock (aMaps)
				{
					Leave(iServer, aMaps, iSession);
					aMaps[iSession] = aMap;
					foreach (KeyValuePair<TSession, byte> aPair in aMaps)
					{
						if (aPair.Value != aMap) continue;
						if (aPair.Key != iSession) iServer.Push(aPair.Key, GMsgLobby.cMsgNo, GMsgLobby.cPlayerIn, aCome);
						aHere.Add(Presence(iServer.Player(aPair.Key)));
					}
				}
				iServer.Push(iSession, GMsgLobby.cMsgNo, GMsgLobby.cWeather, new[] { iServer.mWeather });
				return new TReply().Json(aHere).ToArray();
			});

			iServer.Closed += iSession => { lock (aMaps) Leave(iServer, aMaps, iSession); };
		}

		/// <summary>
		/// Takes the session off its map and tells the others there (PlayerOut: his id).
		/// </summary>
		static void Leave(GameServer iServer, Dictionary<TSession, byte> iMaps, TSession iSession)
		{
			byte aMap;
			if (!iMaps.TryGetValue(iSession, out aMap)) return;
			iMaps.Remove(iSession);
			byte[] aGone = new TReply().DWord(iServer.Player(iSession).ManID).ToArray();
			foreach (KeyValuePair<TSession, byte> aPair in iMaps)
				if (aPair.Value == aMap) iServer.Push(aPair.Key, GMsgLobby.cMsgNo, GMsgLobby.cPlayerOut, aGone);
		}

		/// <summary>
		/// How the lobby shows a player: the leader of his fight team with its weapon (soldier 0 when he has
		/// no team), no status light.
		/// </summary>
		static TPlayerData Presence(TBaseType iPlayer)
		{
			ushort aSoldier = 0, aWeapon = 0;
			bool aFCard = false;
			if (iPlayer.TeamDataAy != null && iPlayer.TeamDataAy[iPlayer.FightTeamIDX].DataAy[0] > 0)
			{
				TSaveItem aLeader = iPlayer.ItemAy[iPlayer.TeamDataAy[iPlayer.FightTeamIDX].DataAy[0] - 1];
				aSoldier = aLeader.ID;
				aFCard = GMark.Is(aLeader.Mark, 1);
				if (aLeader.EquipAy != null && aLeader.EquipAy[0] > 0) aWeapon = iPlayer.EItemAy[aLeader.EquipAy[0] - 1].ID;
			}
			return new TPlayerData(iPlayer.ManID, (string)iPlayer.Name, aSoldier, aWeapon, aFCard, 0);
		}
	}
}

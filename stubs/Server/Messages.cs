// Stand-in for the game's server: the handlers of the client's messages, each answering in the layout that
// the client's Rec_ handler reads.
using System.IO;

namespace Server
{
	public static class Messages
	{
		public static void Add(GameServer iServer)
		{
			// GMsgCommon.Send_GetPlayerData_Msg: word kind, byte sub kind, byte flag.
			iServer.On(GMsgCommon.cMsgNo, GMsgCommon.cGetPlayerData, (iSession, iBody) =>
			{
				ushort aKind = iBody.ReadUInt16();
				var aReply = new TReply().Word(aKind);
				if (aKind == (ushort)ePlayerDataKind.Player) aReply.Json(iServer.Player(iSession));
				return aReply.ToArray();
			});
		}

		/// <summary>
		/// A new player at level 1 with a full energy bar and starting money.
		/// </summary>
		public static TBaseType NewPlayer(uint iManID)
		{
			TBaseType aPlayer = new TBaseType();
			aPlayer.ManID = iManID;
			aPlayer.Name = "Player" + iManID;
			aPlayer.LV = 1;
			aPlayer.Energy = 30;
			aPlayer.MaxEnergy = 30;
			aPlayer.Money = 5000;
			aPlayer.GameMark = new byte[125];
			aPlayer.KeepData.Diamond = 50;
			return aPlayer;
		}
	}
}

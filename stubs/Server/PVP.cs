// Stand-in for the game's server: the PVP teams (GMsgSoliderItem.PVPTeamBuild and ChangePVPTeam), kept in the
// player's record.
namespace Server
{
	public static class PVP
	{
		// Slots of an attack team and of the defence team.
		const int cAttackSlots = 5, cDefenceSlots = 10;

		public static void Add(GameServer iServer)
		{
			// GMsgSoliderItem.Send_PVPTeamBuild_Msg: byte kind (5, 7, 8 = attack team 1, 2, 3; 6 = defence team),
			// byte slot count, word each slot (ItemAy index plus one, 0 = empty). The team is saved when its slots
			// are as many as the team's and name his soldiers (an attack team with its leader slot filled): reply 1,
			// kind; else 2, kind.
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
					aOk = aTeam[i] <= aPlayer.ItemAy.Length && (aTeam[i] == 0 || aPlayer.ItemAy[aTeam[i] - 1].ID != 0);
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
		}
	}
}

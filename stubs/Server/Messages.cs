// Stand-in for the game's server: the handlers of the client's messages, each answering in the layout that
// the client's Rec_ handler reads.
using System;
using System.Collections.Generic;
using System.IO;

namespace Server
{
	public static class Messages
	{
		// The fight marks of the boss-war table (TFileWarDataC.WarFightMark).
		internal const int cLubuMarkNum = 2;
		// Store prices the client does not compute: resetting a war prize box, clearing the stage cooldown.
		const int cResetPrizeBoxDia = 10, cClearStageCDDia = 10;
		// Refusal reasons of (6,1) that the client's Rec_StoreBuy_Msg shows: not enough diamonds, no more
		// energy refills today, no more soldier or equipment slots.
		const byte cNoDiamond = 1, cEnergyLimit = 2, cBoxLimit = 3, cEBoxLimit = 4;
		// A revive in battle; the money and silver of a war prize box, times its id.
		const uint cReviveDia = 5;
		const int cPrizeMoney = 500, cPrizeSilver = 50;
		// The room of a new player's soldier and equipment stores.
		const ushort cStartBox = 50;
		// The soldier ids of the lords a new player chooses from, by player kind.
		static readonly ushort[] cLordAy = { 9, 1, 5, 10028 };
		// A new player's fight teams (the war confirm's tabs), attack team slots and defence team slots (MPVPTeamBuild),
		// and the lead power his teams' cost may reach (the defence team's half as much again).
		const int cFightTeamNum = 5, cPvPTeamSlots = 5, cDefenceSlots = 10;
		const ushort cStartLeadPower = 15;
		// The energy item kinds (UGEAy, kinds from 1) a player holds counts of.
		const int cEnergyItemKinds = 3;
		// The first stage of the main story (NFID) and of the siege push maps (NPID).
		const ushort cFirstStage = 10001, cFirstSiege = 40001;
		static readonly Dictionary<int, TFileMissonBonusTimeC> sMissions = War.Table<TFileMissonBonusTimeC>("SangoGemMBonusTimeC", x => x.MID);
		// The level table: by level, the experience (a total, as the client adds it up) that passes it, and what it gives.
		static readonly Dictionary<int, TFilePlayerStatusAddC> sLevels = War.Table<TFilePlayerStatusAddC>("SangoGemPStatusAddC", x => x.LV);
		const string cBulletin = "Welcome to the game server stand-in.", cNews = "News of the game server stand-in.";
		public static void Add(GameServer iServer)
		{
			// The days in a row each account logged in, for the daily award.
			var aDays = new Dictionary<string, byte>();

			// GMsgLogin.Send_Login_Msg: account, password (word-length texts). The web sign-in gives the game user
			// name u as account Reverse(u), password u; a fast login sends the device id and no password. Reply 1,
			// the player, the clock (JSON), the daily award's day and the bulletins (JSON) when the account has a
			// player; 2 when it has none yet; 3 when refused.
			iServer.On(GMsgLogin.cMsgNo, GMsgLogin.cLogin, (iSession, iBody) =>
			{
				string aAccount = Text(iBody), aPassword = Text(iBody);
				if (aAccount == string.Empty || (aPassword != string.Empty && aPassword.Reverse() != aAccount)) return new TReply().Byte(3).ToArray();
				iSession.mAccount = aAccount;
				lock (iServer.mPlayers)
					if (!iServer.mPlayers.ContainsKey(aAccount)) return new TReply().Byte(2).ToArray();
				TBaseType aPlayer = iServer.Player(iSession);
				// The first login of a day earns the daily award of the day in a row it is (day 1 after a day missed),
				// and gives the day's 20 guild building contributions (OrgBCount) anew.
				byte aAward = 0;
				DateTime aLast = aPlayer.KeepData.LoginTime.DotNETDateTime.Date;
				if (aLast < DateTime.Today)
				{
					aPlayer.OrgBCount = 0;
					lock (aDays)
					{
						aDays.TryGetValue(aAccount, out aAward);
						aDays[aAccount] = aAward = (byte)(aLast == DateTime.Today.AddDays(-1) ? Math.Min(aAward + 1, byte.MaxValue) : 1);
					}
				}
				aPlayer.KeepData.LoginTime = DateTime.Now;
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).Json(aPlayer).Json(new TDateTime(DateTime.Now)).Byte(aAward).Json(new[] { cBulletin }).ToArray();
			});

			// The bulletin page (the web table's row 13) and the news page the web view opens first.
			iServer.mPages["/bulletin"] = iRequest => cBulletin;
			iServer.mPages["/news"] = iRequest => cNews;

			// GMsgCreatePlayer.Send_CheckName_Msg: name. Reply 1 when no player of this server has it, else 2.
			iServer.On(GMsgCreatePlayer.cMsgNo, GMsgCreatePlayer.cCheckName, (iSession, iBody) =>
				new TReply().Byte((byte)(NameTaken(iServer, Text(iBody)) ? 2 : 1)).ToArray());

			// GMsgCreatePlayer.Send_CreatePlayer_Msg: name, sex, feature, player kind. The session's account gets
			// its player, led by the lord chosen: reply 1, the player and the clock (JSON); 2 when the name is taken.
			iServer.On(GMsgCreatePlayer.cMsgNo, GMsgCreatePlayer.cCreatePlayer, (iSession, iBody) =>
			{
				string aName = Text(iBody);
				if (NameTaken(iServer, aName)) return new TReply().Byte(2).ToArray();
				iBody.ReadBytes(2);
				TBaseType aPlayer = iServer.Player(iSession);
				aPlayer.Name = aName;
				SetLord(ref aPlayer, iBody.ReadByte());
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).Json(aPlayer).Json(new TDateTime(DateTime.Now)).ToArray();
			});

			// GMsgFriend.Send_CheckEntertainCode_Msg: code. Reply 1 when it is a player's invite code, else 2.
			iServer.On(GMsgFriend.cMsgNo, GMsgFriend.cCheckEntertainCode, (iSession, iBody) =>
			{
				string aCode = Text(iBody);
				lock (iServer.mPlayers)
					foreach (TBaseType aPlayer in iServer.mPlayers.Values)
						if (GManData.IDtoEntertainCode(aPlayer.ManID) == aCode) return new TReply().Byte(1).ToArray();
				return new TReply().Byte(2).ToArray();
			});

			// GMsgCommon.Send_GetPlayerData_Msg: word kind, byte sub kind, byte flag. Reply the kind, then for Player
			// the player (JSON); for a receipt (the web check has credited it) the diamond total and the diamonds
			// bought in all (DWords); the helpers of his strangers or friends, the last clears of his next stage (JSON); the
			// castle line's challenges used today (int) and its cool-down left (DWord seconds).
			iServer.On(GMsgCommon.cMsgNo, GMsgCommon.cGetPlayerData, (iSession, iBody) =>
			{
				ushort aKind = iBody.ReadUInt16();
				var aReply = new TReply().Word(aKind);
				if (aKind == (ushort)ePlayerDataKind.Player) aReply.Json(iServer.Player(iSession));
				else if (aKind == (ushort)ePlayerDataKind.Stranger) aReply.Json(Friends.Strangers(iServer, iSession));
				else if (aKind == (ushort)ePlayerDataKind.Friend) aReply.Json(Friends.FriendHelpers(iServer, iSession));
				else if (aKind == (ushort)ePlayerDataKind.PassStage) aReply.Json(Friends.PassStage(iServer, iSession));
				else if (aKind == (ushort)eMsgIDS_WEB_GAME.MSG_ID_RECEIPT_PROC)
				{
					TBaseType aPlayer = iServer.Player(iSession);
					aReply.DWord(aPlayer.KeepData.Diamond).DWord(aPlayer.KeepData.AddDia);
				}
				else if (aKind == (ushort)ePlayerDataKind.PVPChallenge)
				{
					PVP.TCastleDay aDay = PVP.Castle(iServer, iSession);
					aReply.Int(aDay.mUsed).DWord(aDay.CDLeft());
				}
				else if (aKind == (ushort)ePlayerDataKind.LubuFightNumber)
				{
					byte[] aUsedAy;
					lock (iServer.mLubuFightAy)
						if (!iServer.mLubuFightAy.TryGetValue(iSession.mAccount, out aUsedAy)) aUsedAy = new byte[cLubuMarkNum];
					aReply.Byte((byte)aUsedAy.Length).Bytes(aUsedAy);
				}
				return aReply.ToArray();
			});

			// GMsgStore.Send_StoreBuy_Msg: byte kind. Reply 1, kind, the diamond total (DWord); or 2, reason.
			iServer.On(6, 1, (iSession, iBody) =>
			{
				byte aKind = iBody.ReadByte();
				TBaseType aPlayer = iServer.Player(iSession);
				byte aRefuse = StoreBuy(ref aPlayer, aKind);
				if (aRefuse != 0) return new TReply().Byte(2).Byte(aRefuse).ToArray();
				iServer.Save(iSession, aPlayer);
				// The castle line's cool-down ended, or five more challenges today; the cross-server cool-down ended.
				if (aKind == 5) PVP.Castle(iServer, iSession).mCDEnd = DateTime.Now;
				else if (aKind == 10) PVP.Castle(iServer, iSession).mUsed -= 5;
				else if (aKind == 12) lock (iServer.mCrossServerCDAy) iServer.mCrossServerCDAy[aPlayer.ManID] = DateTime.Now;
				return new TReply().Byte(1).Byte(aKind).DWord(aPlayer.KeepData.Diamond).ToArray();
			});

			// GMsgStore.Send_LoginGift_Msg: no payload. The next gift is the lowest bit of LoginGiftMark, ready its
			// LoginMin minutes (MNoviceTeachUI.mLoginGift) after LoginGiftTime. Reply 1, gift number (1-based);
			// or 2, 1, seconds left (word); or 2, 2 when no gift is left.
			iServer.On(6, 4, (iSession, iBody) =>
			{
				TBaseType aPlayer = iServer.Player(iSession);
				int aGift = 0;
				while (aGift < MNoviceTeachUI.mLoginGift.Length && !GMark.Is(aPlayer.KeepData.LoginGiftMark, aGift)) aGift++;
				if (aGift == MNoviceTeachUI.mLoginGift.Length) return new TReply().Byte(2).Byte(2).ToArray();
				TLoginGift aPrize = MNoviceTeachUI.mLoginGift[aGift];
				double aLeft = (aPlayer.LoginGiftTime.DotNETDateTime.AddMinutes(aPrize.LoginMin) - DateTime.Now).TotalSeconds;
				if (aLeft > 0) return new TReply().Byte(2).Byte(1).Word((ushort)Math.Ceiling(aLeft)).ToArray();
				aPlayer.Money += aPrize.Money;
				aPlayer.KeepData.Diamond += (uint)aPrize.Diamond;
				aPlayer.SMoney += aPrize.SMoney;
				GMark.Is(ref aPlayer.KeepData.LoginGiftMark, aGift, false);
				aPlayer.LoginGiftTime = DateTime.Now;
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).Byte((byte)(aGift + 1)).ToArray();
			});

			// GMsgStore.Send_BuyJewel_Msg: byte kind. Nothing is bought through a store here, so the answer is
			// unpaid (2, kind) unless a test has marked the kind paid; then 1, kind.
			iServer.On(6, 3, (iSession, iBody) =>
			{
				byte aKind = iBody.ReadByte();
				return new TReply().Byte((byte)(iServer.mPaidJewels.Remove(aKind) ? 1 : 2)).Byte(aKind).ToArray();
			});

			// GMsgStore.Send_BuyPoint_Msg: card id, password (word-length texts), word card kind. No card service
			// here: the card is refused (2, 1).
			iServer.On(6, 8, (iSession, iBody) => new TReply().Byte(2).Byte(1).ToArray());

			// GMsgStore.Send_Revive_Msg: byte position. Reply 1 when the diamonds pay for it, else 2, 1.
			iServer.On(6, 6, (iSession, iBody) =>
			{
				TBaseType aPlayer = iServer.Player(iSession);
				if (aPlayer.KeepData.Diamond < cReviveDia) return new TReply().Byte(2).Byte(1).ToArray();
				aPlayer.KeepData.Diamond -= cReviveDia;
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).ToArray();
			});

			// GMsgStore.Send_GetPrizeBox_Msg: byte box id. A box whose bit (id - 1) is set in PushMapTBoxMark is
			// opened: its prize is paid and sent as a TPMBoxResult (1, JSON); otherwise 2, 1.
			iServer.On(6, 5, (iSession, iBody) =>
			{
				byte aID = iBody.ReadByte();
				TBaseType aPlayer = iServer.Player(iSession);
				if (aPlayer.PushMapTBoxMark == null || !GMark.Is(aPlayer.PushMapTBoxMark, aID - 1)) return new TReply().Byte(2).Byte(1).ToArray();
				GMark.Is(ref aPlayer.PushMapTBoxMark, aID - 1, false);
				TPMBoxResult aPrize = new TPMBoxResult { ID = aID, MN = cPrizeMoney * aID, SMN = cPrizeSilver * aID, Diamond = aID, MaterialAy = new byte[64] };
				aPrize.MaterialAy[aID - 1] = 1;
				aPlayer.Money += aPrize.MN;
				aPlayer.SMoney += aPrize.SMN;
				aPlayer.KeepData.Diamond += (uint)aPrize.Diamond;
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).Json(aPrize).ToArray();
			});
		}

		/// <summary>
		/// The player's only soldier is the lord of iKind (the login map's lords, MSelectBtnUI's role order), who
		/// leads the first of his fight teams, his three PVP attack teams and his defence team.
		/// </summary>
		static void SetLord(ref TBaseType ioPlayer, byte iKind)
		{
			ioPlayer.ItemAy = new[] { new TSaveItem(true) { ID = cLordAy[iKind] } };
			ioPlayer.TeamDataAy = new TTeamDataType2[cFightTeamNum];
			for (int i = 0; i < cFightTeamNum; i++) ioPlayer.TeamDataAy[i] = new TTeamDataType2(LedBy(i == 0, cPvPTeamSlots));
			ioPlayer.PvPTeam = LedBy(true, cPvPTeamSlots);
			ioPlayer.PvPTeam2 = LedBy(true, cPvPTeamSlots);
			ioPlayer.PvPTeam3 = LedBy(true, cPvPTeamSlots);
			ioPlayer.DBattleTeam = LedBy(true, cDefenceSlots);
		}

		/// <summary>
		/// A team of iSlots slots, the first holding the first soldier (item index plus one) when iLord.
		/// </summary>
		static ushort[] LedBy(bool iLord, int iSlots)
		{
			ushort[] aTeam = new ushort[iSlots];
			aTeam[0] = (ushort)(iLord ? 1 : 0);
			return aTeam;
		}

		static bool NameTaken(GameServer iServer, string iName)
		{
			lock (iServer.mPlayers)
				foreach (TBaseType aPlayer in iServer.mPlayers.Values)
					if (aPlayer.Name == iName) return true;
			return false;
		}

		/// <summary>
		/// A word-length UTF-8 text of the request.
		/// </summary>
		static string Text(BinaryReader iBody) { return System.Text.Encoding.UTF8.GetString(iBody.ReadBytes(iBody.ReadUInt16())); }

		/// <summary>
		/// Charges the kind's price at the client's rates and applies its effect; the refusal reason, or 0.
		/// </summary>
		static byte StoreBuy(ref TBaseType ioPlayer, byte iKind)
		{
			int aPrice;
			switch (iKind)
			{
				case 1:
					if (ioPlayer.BEC >= GManData.BuyEnergeLimitCount(ioPlayer)) return cEnergyLimit;
					aPrice = GManData.BuyEnergyNeedDiamond(ioPlayer); break;
				case 3:
					if (ioPlayer.KeepData.BuyBoxNum >= CSystem.sItemBuyLimit) return cBoxLimit;
					aPrice = GManData.SLatticeNeedDimand(ioPlayer); break;
				case 4:
					if (ioPlayer.KeepData.BuyEBoxNum >= CSystem.sEItemBuyLimit) return cEBoxLimit;
					aPrice = GManData.ELatticeNeedDimand(ioPlayer); break;
				case 5: aPrice = GManData.GetPVPCDNeedDiamond(ioPlayer); break;
				case 6: aPrice = GManData.PVPResetNeedDimond(ioPlayer); break;
				case 7: case 8: aPrice = cResetPrizeBoxDia; break;
				case 9: aPrice = ioPlayer.KeepData.VIP >= 3 ? 3 : 5; break;
				case 10: aPrice = GManData.GetBuyPVPChallengeNumDia(ioPlayer); break;
				case 11: aPrice = cClearStageCDDia; break;
				case 12: aPrice = GManData.GetCrossServerPVPCDDiamond(ioPlayer); break;
				case 13: aPrice = GManData.GetBuyCrossServerPVPChallengeNumDia(ioPlayer); break;
				default: return cNoDiamond;
			}
			if (ioPlayer.KeepData.Diamond < aPrice) return cNoDiamond;
			ioPlayer.KeepData.Diamond -= (uint)aPrice;
			switch (iKind)
			{
				case 1: ioPlayer.BEC++; ioPlayer.Energy = ioPlayer.MaxEnergy; break;
				case 3: ioPlayer.MaxBoxNum += 5; ioPlayer.KeepData.BuyBoxNum++; break;
				case 4: ioPlayer.MaxEBoxNum += 5; ioPlayer.KeepData.BuyEBoxNum++; break;
				case 5: ioPlayer.PvPCD++; break;
				case 6: ioPlayer.NPNum++; ioPlayer.NPID = cFirstSiege; break;
				case 7: case 8:
					ioPlayer.RFCTN++;
					if (ioPlayer.PushMapTBoxMark == null) ioPlayer.PushMapTBoxMark = new byte[1];
					GMark.Is(ref ioPlayer.PushMapTBoxMark, iKind - 7, true);
					break;
				case 10: ioPlayer.BPVPCHNum++; break;
				case 11: ioPlayer.VipClearStageCD = 0; break;
				case 13: ioPlayer.DSPVP.CHN--; ioPlayer.DSPVP.BCHN++; break;
			}
			return 0;
		}

		/// <summary>
		/// The player earns iExp: each level whose experience he passes raises him one level, up to the table's last;
		/// his lead power and his soldier and equipment rooms grow by what the new level's row gives more than the old's.
		/// </summary>
		internal static void AddExp(ref TBaseType ioPlayer, int iExp)
		{
			ioPlayer.EXP += (uint)iExp;
			while (sLevels.ContainsKey(ioPlayer.LV + 1) && ioPlayer.EXP >= sLevels[ioPlayer.LV].EXP)
			{
				TFilePlayerStatusAddC aOld = sLevels[ioPlayer.LV], aNew = sLevels[++ioPlayer.LV];
				ioPlayer.LeadPower += (ushort)(aNew.LPG - aOld.LPG);
				ioPlayer.MaxBoxNum += (ushort)(aNew.SLG - aOld.SLG);
				ioPlayer.MaxEBoxNum += (ushort)(aNew.EQG - aOld.EQG);
			}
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
			aPlayer.MaxBoxNum = cStartBox;
			aPlayer.MaxEBoxNum = cStartBox;
			// GameMark bit 1 stays unset until the tutorial battle ends (Battle): the war confirm plays it first.
			aPlayer.GameMark = new byte[125];
			aPlayer.LeadPower = cStartLeadPower;
			aPlayer.UGEAy = new byte[cEnergyItemKinds];
			aPlayer.NFID = cFirstStage;
			aPlayer.NPID = cFirstSiege;
			// A clear level for each stage group and a play count for each limited stage, none played yet.
			int aGroups = 0, aLimited = 0;
			foreach (TFileMissonBonusTimeC aRow in sMissions.Values) { aGroups = Math.Max(aGroups, aRow.Group); aLimited = Math.Max(aLimited, aRow.UseIDX); }
			aPlayer.ClearStageAy = new byte[aGroups];
			aPlayer.BPSAy = new TBonusPlaySaveData[aLimited];
			foreach (TFileMissonBonusTimeC aRow in sMissions.Values) if (aRow.UseIDX > 0) aPlayer.BPSAy[aRow.UseIDX - 1].WID = aRow.MID;
			SetLord(ref aPlayer, 0);
			aPlayer.KeepData.Diamond = 50;
			// All eight timed login gifts wait, the first at once.
			aPlayer.KeepData.LoginGiftMark = 0xFF;
			aPlayer.LoginGiftTime = DateTime.Now;
			return aPlayer;
		}
	}
}

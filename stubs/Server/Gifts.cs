// Stand-in for the game's server: the handlers of the teacher page's gifts (GMsgGiftBouns), each answering in the
// layout that the client's Rec_ handler reads.
using System;
using System.Collections.Generic;

namespace Server
{
	public static class Gifts
	{
		// Each limited activity gift: money, diamonds, silver. The second opens this many minutes after the first
		// is claimed.
		const int cActivityMoney = 20000, cActivityDia = 50, cActivitySilver = 2000, cSecondGiftMin = 30;
		// Diamonds paid once for rating the game.
		const int cEvaluateDia = 100;

		public static void Add(GameServer iServer)
		{
			// Per account: when its second activity gift opens (the first is claimed), and who claimed the second.
			var aSecondOpens = new Dictionary<string, DateTime>();
			var aSecondTaken = new HashSet<string>();

			// GMsgGiftBouns.Send_ActivityGift_Msg: byte gift (1|2). Reply 1, gift, money, diamonds, silver (ints),
			// seconds until the next gift opens (word; 0 after the second); or 2, gift, 1, seconds left (word) when
			// it is not open; or 2, gift, 2 when it is claimed.
			iServer.On(GMsgGiftBouns.cMsgNo, GMsgGiftBouns.cActivityGift, (iSession, iBody) =>
			{
				byte aKind = iBody.ReadByte();
				ushort aNext = 0;
				lock (aSecondOpens)
				{
					DateTime aOpens;
					bool aFirstTaken = aSecondOpens.TryGetValue(iSession.mAccount, out aOpens);
					if (aKind == 1 ? aFirstTaken : aSecondTaken.Contains(iSession.mAccount))
						return new TReply().Byte(2).Byte(aKind).Byte(2).ToArray();
					if (aKind == 1)
					{
						aSecondOpens[iSession.mAccount] = DateTime.Now.AddMinutes(cSecondGiftMin);
						aNext = cSecondGiftMin * 60;
					}
					else
					{
						double aLeft = aFirstTaken ? (aOpens - DateTime.Now).TotalSeconds : cSecondGiftMin * 60;
						if (aLeft > 0) return new TReply().Byte(2).Byte(aKind).Byte(1).Word((ushort)Math.Ceiling(aLeft)).ToArray();
						aSecondTaken.Add(iSession.mAccount);
					}
				}
				TBaseType aPlayer = iServer.Player(iSession);
				aPlayer.Money += cActivityMoney;
				aPlayer.KeepData.Diamond += cActivityDia;
				aPlayer.SMoney += cActivitySilver;
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).Byte(aKind).Int(cActivityMoney).Int(cActivityDia).Int(cActivitySilver).Word(aNext).ToArray();
			});

			// GMsgGiftBouns.Send_Evaluate_Msg: no payload. Reply 1, diamonds (int) the first time, marked in EverMark
			// (TActivityGiftTime.cEvaluateMark); then 2, 1.
			iServer.On(GMsgGiftBouns.cMsgNo, GMsgGiftBouns.cEvaluate, (iSession, iBody) =>
			{
				TBaseType aPlayer = iServer.Player(iSession);
				if (GMark.Is(aPlayer.KeepData.EverMark, TActivityGiftTime.cEvaluateMark)) return new TReply().Byte(2).Byte(1).ToArray();
				GMark.Is(ref aPlayer.KeepData.EverMark, TActivityGiftTime.cEvaluateMark, true);
				aPlayer.KeepData.Diamond += cEvaluateDia;
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).Int(cEvaluateDia).ToArray();
			});
		}
	}
}

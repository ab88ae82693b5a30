// Stand-in for the game's server: the gacha draws (GMsgStore.Send_CapsuleToy_Msg) and the energy item grant
// (GMsgStore.Send_AddSTA_Msg), each answering in the layout that the client's Rec_ handler reads. The cards are
// drawn from the game's own tables, read with src's row types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Server
{
	public static class Gacha
	{
		// The currencies a capsule is paid with, as Rec_CapsuleToy_Msg takes them off.
		enum ECurrency { Edicts, FShip, Silver, Money, Diamond }

		// Prices: one soldier or ten for edicts, for friendship points; one weapon or ten for silver; one
		// soldier, eleven or ten for diamonds; eleven soldiers for money.
		const int cEdictsOne = 1, cEdictsTen = 10, cFShipOne = 200, cFShipTen = 2000, cSilverOne = 100, cSilverTen = 1000;
		const int cDiamondOne = 30, cDiamondEleven = 300, cDiamondTen = 280, cMoneyEleven = 100000;
		// Refusal reasons that Rec_CapsuleToy_Msg shows: not enough edicts, friendship points, silver; the soldier
		// or equipment store full; not enough diamonds; none left (a capsule not sold here); not enough money.
		const byte cNoEdicts = 1, cNoFShip = 2, cNoSilver = 3, cSoldierFull = 4, cToolFull = 5, cNoDiamond = 6, cNoneLeft = 7, cNoMoney = 8;
		// Card package n of the build's row (TCardPackageData) is capsule kind cPackKind + n.
		const int cPackKind = 10;
		// The energy items of the eleven-draw for diamonds: kind and count.
		const int cElevenEnergyItem = 1, cElevenEnergyNum = 2;
		// Refusal reasons of (3,9) that Rec_AddSTA_Msg shows: no such energy item (200104); the count of that kind
		// at its most (200123).
		const byte cNoSuchItem = 1, cItemFull = 3;

		/// <summary>
		/// One capsule: its currency, its price, the cards it draws, and whether they are weapons.
		/// </summary>
		struct TCapsule
		{
			public ECurrency mCurrency;
			public int mPrice, mNum;
			public bool mIsWeapon;
			public TCapsule(ECurrency iCurrency, int iPrice, int iNum, bool iIsWeapon = false)
			{
				mCurrency = iCurrency; mPrice = iPrice; mNum = iNum; mIsWeapon = iIsWeapon;
			}
		}

		// The capsule kinds that Rec_CapsuleToy_Msg reads a draw of.
		static readonly Dictionary<byte, TCapsule> cCapsuleAy = new Dictionary<byte, TCapsule>
		{
			{ 1, new TCapsule(ECurrency.Edicts, cEdictsOne, 1) },
			{ 2, new TCapsule(ECurrency.FShip, cFShipOne, 1) },
			{ 3, new TCapsule(ECurrency.Silver, cSilverOne, 1, true) },
			{ 4, new TCapsule(ECurrency.Diamond, cDiamondOne, 1) },
			{ 5, new TCapsule(ECurrency.Diamond, cDiamondEleven, CSystem.sEggX11) },
			{ 6, new TCapsule(ECurrency.FShip, cFShipTen, CSystem.sEggX10) },
			{ 7, new TCapsule(ECurrency.Silver, cSilverTen, CSystem.sEggX10, true) },
			{ 8, new TCapsule(ECurrency.Money, cMoneyEleven, CSystem.sEggX11) },
			{ 9, new TCapsule(ECurrency.Diamond, cDiamondOne, 1) },
			{ 11, new TCapsule(ECurrency.Diamond, cDiamondTen, CSystem.sEggX10) },
			{ 12, new TCapsule(ECurrency.Edicts, cEdictsTen, CSystem.sEggX10) },
			{ 13, new TCapsule(ECurrency.Diamond, cDiamondTen, CSystem.sEggX10) },
		};

		static readonly Random sRandom = new Random();

		public static void Add(GameServer iServer)
		{
			// The soldiers that can be drawn (the monster table's rows with stars; the others are formations), the
			// equipment, and the card packages of the build.
			List<TFileMonsterDataC> aSoldierList = new List<TFileMonsterDataC>();
			foreach (TFileMonsterDataC aRow in Table<TFileMonsterDataC>("SangoGemMonsterC"))
				if (aRow.STAR > 0) aSoldierList.Add(aRow);
			TFileEquipDataC[] aEquipAy = Table<TFileEquipDataC>("SangoGemEquipItemC");
			TCardPackageData aPackage = Array.Find(Table<TCardPackageData>("SangoGemCardPackage"), iRow => iRow.DefineKind == (int)DefineCenter.sDefineKind);

			// GMsgStore.Send_CapsuleToy_Msg: byte kind. The cards go into the player's soldiers (ItemAy) or
			// equipment (EItemAy) and the price is taken. Reply 1, kind, the price (word; DWord for kind 8), then per
			// card: newXP, oldXP (words), team, class (bytes), itemID (word), kind2 (byte); a weapon card has only the
			// first four. Only the class (the stars) and the id are shown: the id is itemID, a weapon's is oldXP; the
			// other fields go as 0. Or 2, reason.
			iServer.On(6, 2, (iSession, iBody) =>
			{
				byte aKind = iBody.ReadByte();
				TCapsule aCapsule;
				if (!cCapsuleAy.TryGetValue(aKind, out aCapsule) || (aKind > cPackKind && !Open(aPackage, aKind - cPackKind)))
					return new TReply().Byte(2).Byte(cNoneLeft).ToArray();
				TBaseType aPlayer = iServer.Player(iSession);
				if (aCapsule.mIsWeapon ? Count(aPlayer.EItemAy) + aCapsule.mNum > aPlayer.MaxEBoxNum : Count(aPlayer.ItemAy) + aCapsule.mNum > aPlayer.MaxBoxNum)
					return new TReply().Byte(2).Byte(aCapsule.mIsWeapon ? cToolFull : cSoldierFull).ToArray();
				byte aRefuse = Pay(ref aPlayer, aCapsule);
				if (aRefuse != 0) return new TReply().Byte(2).Byte(aRefuse).ToArray();

				TReply aReply = new TReply().Byte(1).Byte(aKind);
				if (aCapsule.mCurrency == ECurrency.Money) aReply.DWord((uint)aCapsule.mPrice);
				else aReply.Word((ushort)aCapsule.mPrice);
				List<TSaveItem> aItemList = new List<TSaveItem>(aPlayer.ItemAy ?? new TSaveItem[0]);
				List<TSaveEItem> aEItemList = new List<TSaveEItem>(aPlayer.EItemAy ?? new TSaveEItem[0]);
				for (int i = 0; i < aCapsule.mNum; i++)
				{
					if (aCapsule.mIsWeapon)
					{
						TFileEquipDataC aEquip = aEquipAy[Next(aEquipAy.Length)];
						aEItemList.Add(new TSaveEItem { ID = (ushort)aEquip.ID });
						aReply.Word(0).Word((ushort)aEquip.ID).Byte(0).Byte((byte)aEquip.StarLv);
					}
					else
					{
						TFileMonsterDataC aSoldier = aSoldierList[Next(aSoldierList.Count)];
						aItemList.Add(new TSaveItem(true) { ID = (ushort)aSoldier.ID });
						aReply.Word(0).Word(0).Byte(0).Byte((byte)aSoldier.STAR).Word((ushort)aSoldier.ID).Byte(0);
					}
				}
				aPlayer.ItemAy = aItemList.ToArray();
				aPlayer.EItemAy = aEItemList.ToArray();
				Bonus(ref aPlayer, aKind);
				iServer.Save(iSession, aPlayer);
				return aReply.ToArray();
			});

			// GMsgStore.Send_AddSTA_Msg: byte kind. One energy item of that kind (UGEAy, kinds from 1) is given, as
			// TSTAInfoManager's AddUGECount adds it: reply 1, kind; or 2 and the reason: the player has no such kind, or
			// holds as many of it as a count can hold.
			iServer.On(3, 9, (iSession, iBody) =>
			{
				byte aKind = iBody.ReadByte();
				TBaseType aPlayer = iServer.Player(iSession);
				if (aPlayer.UGEAy == null || aKind < 1 || aKind > aPlayer.UGEAy.Length) return new TReply().Byte(2).Byte(cNoSuchItem).ToArray();
				if (aPlayer.UGEAy[aKind - 1] == byte.MaxValue) return new TReply().Byte(2).Byte(cItemFull).ToArray();
				aPlayer.UGEAy[aKind - 1]++;
				iServer.Save(iSession, aPlayer);
				return new TReply().Byte(1).Byte(aKind).ToArray();
			});
		}

		/// <summary>
		/// The rows of a table of the game's bundles, read as the client's loaders read them.
		/// </summary>
		static T[] Table<T>(string iName)
		{
			using (var aReader = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Bundles", iName, iName + ".xml")))
				return (T[])new XmlSerializer(typeof(T[])).Deserialize(aReader);
		}

		// Whether card package iPack (1 to 20) is open in the build's row.
		static bool Open(TCardPackageData iRow, int iPack)
		{
			object aValue = typeof(TCardPackageData).GetField("CardPackage_" + iPack)?.GetValue(iRow);
			return aValue != null && (byte)aValue != 0;
		}

		static int Count<T>(T[] iAy) { return iAy == null ? 0 : iAy.Length; }

		static int Next(int iMax) { lock (sRandom) return sRandom.Next(iMax); }

		/// <summary>
		/// Takes the capsule's price; the refusal reason when the currency does not cover it, or 0.
		/// </summary>
		static byte Pay(ref TBaseType ioPlayer, TCapsule iCapsule)
		{
			int aPrice = iCapsule.mPrice;
			switch (iCapsule.mCurrency)
			{
				case ECurrency.Edicts:
					if (ioPlayer.Edicts < aPrice) return cNoEdicts;
					ioPlayer.Edicts -= (ushort)aPrice; break;
				case ECurrency.FShip:
					if (ioPlayer.FShip < aPrice) return cNoFShip;
					ioPlayer.FShip -= (uint)aPrice; break;
				case ECurrency.Silver:
					if (ioPlayer.SMoney < aPrice) return cNoSilver;
					ioPlayer.SMoney -= aPrice; break;
				case ECurrency.Money:
					if (ioPlayer.Money < aPrice) return cNoMoney;
					ioPlayer.Money -= aPrice; break;
				default:
					if (ioPlayer.KeepData.Diamond < aPrice) return cNoDiamond;
					ioPlayer.KeepData.Diamond -= (uint)aPrice; break;
			}
			return 0;
		}

		/// <summary>
		/// What a kind gives besides its cards, as Rec_CapsuleToy_Msg adds it: brands, energy items, the count of
		/// diamond draws (GDNum2).
		/// </summary>
		static void Bonus(ref TBaseType ioPlayer, byte iKind)
		{
			switch (iKind)
			{
				case 4: ioPlayer.GBrand = (byte)Math.Min(ioPlayer.GBrand + 1, byte.MaxValue); break;
				case 5:
					ioPlayer.GBrand = (byte)Math.Min(ioPlayer.GBrand + CSystem.sEggX11, byte.MaxValue);
					if (ioPlayer.UGEAy != null && ioPlayer.UGEAy.Length >= cElevenEnergyItem)
						ioPlayer.UGEAy[cElevenEnergyItem - 1] = (byte)Math.Min(ioPlayer.UGEAy[cElevenEnergyItem - 1] + cElevenEnergyNum, byte.MaxValue);
					break;
				case 9: ioPlayer.GDNum2++; break;
				case 11: ioPlayer.GDNum2 += CSystem.sEggX10; break;
				case 13: ioPlayer.GBrand = (byte)Math.Min(ioPlayer.GBrand + CSystem.sEggX10, byte.MaxValue); break;
			}
		}
	}
}

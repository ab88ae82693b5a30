using System;
using System.Collections.Generic;

/// <summary>
/// The signed-in player's data and the helpers that read and change it.
/// </summary>
public static class GManData
{
	public static TBaseType mPlayer;
	/// <summary>The player's guild as the guild replies last sent it.</summary>
	public static TGangDataType GuildData;

	// Soldier store (ItemAy) and equipment store (EItemAy): slots in use and slots owned.
	public static int mNowItemNum, mMaxItemNum, mNowEItemNum, mMaxEItemNum;
	// Ranks of the PVP ranking award and the PVP activity award waiting to be shown (0 = none).
	public static int mPVPAwardRank, mPVPActiveRank;
	// Kind of the PVP fight under way: 0 normal, 5 cross-server challenge, 6 cross-server replay.
	public static byte mPVPKind;
	public static bool bIsPVPFight;
	// PVP challenges used today; buying 5 more takes 5 off.
	public static int mChallengeNum;
	public static List<TFMonsterInfoData> mFriendData = new List<TFMonsterInfoData>();
	public static List<TFMonsterInfoData> mStrangerData = new List<TFMonsterInfoData>();
	// The helper soldier chosen for the coming battle.
	public static TFMonsterInfoData mHelpFriendSoldier;
	// The team of the last player who cleared the chosen stage.
	public static TClearMLookData mPassStagePlayerData;
	public static TDateTime mSeverTime;
	// Flow id of the purchase under way, sent with the receipt checks.
	public static long mDBID;
	// Lubu war fights made today, by the war's WarFightMark - 1 (null until the server sends it).
	public static byte[] mLubuFightNumber;
	// Login award waiting to be shown (0 = none).
	public static byte mLogitAward;

	// Money and silver (SMoney) caps; the login gift refuses to go past them.
	const int cMaxMoney = 1000000000, cMaxSMoney = 1000000;
	// Energy refill: diamonds for the first refill of the day, added per refill already bought.
	const int cEnergyBaseDia = 10, cEnergyStepDia = 5;
	// Energy refills allowed a day at VIP 0; each VIP level allows one more.
	const int cEnergyBuyBaseLimit = 3;
	// Five more soldier or equipment slots: diamonds for the first buy of the day, added per buy.
	const int cLatticeBaseDia = 10, cLatticeStepDia = 10;
	// Clearing the PVP cooldown: base diamonds, added per cooldown clear already bought (PvPCD).
	const int cPVPCDBaseDia = 5, cPVPCDStepDia = 5;
	// Unlocking the PVP challenge NPC again: base diamonds, added per unlock already bought (NPNum).
	const int cPVPResetBaseDia = 20, cPVPResetStepDia = 10;
	// Five more PVP challenges: base diamonds, added per pack already bought (BPVPCHNum).
	const int cPVPChallengeBaseDia = 10, cPVPChallengeStepDia = 10;
	// Clearing the cross-server cooldown: base diamonds, added per challenge fought today (DSPVP.CHN).
	const int cDSPVPCDBaseDia = 5, cDSPVPCDStepDia = 2;
	// One more cross-server challenge: base diamonds, added per challenge bought (DSPVP.BCHN), cap.
	const int cDSPVPChallengeBaseDia = 10, cDSPVPChallengeStepDia = 5, cDSPVPChallengeMaxDia = 200;
	// Elite YY helper: base diamonds, added per elite helper already used today (YHSPNum).
	const int cYYHelpBaseDia = 10, cYYHelpStepDia = 5;
	// Elite YY helpers allowed a day by VIP level (VIP 8 and above share the last), as MFriendHelpUI shows.
	static readonly int[] cYYHelpCapAy = { 1, 2, 3, 5, 10, 15, 20, 25, 30 };
	// Diamonds bought (KeepData.AddDia) needed for VIP 1, 2, 3, ...
	static readonly uint[] cVIPDiamondAy = { 75, 300, 1000, 2000, 5000, 10000, 20000, 40000, 80000, 150000 };
	// Stat added per bonus point (HpBonus, AtkBonus, RhpBonus) for HP, attack and heal.
	static readonly int[] cBonusPerPointAy = { 10, 5, 3 };
	// Bit of a soldier's Mark that makes it a flash card (stats times PuzzleConst.FlashCardTimes).
	const int cFlashCardBit = 1;
	// Fight power = attack + heal x cPowerHealRate + HP / cPowerHpDiv.
	const int cPowerHealRate = 2, cPowerHpDiv = 4;

	static long Clamp(long iValue, long iMin, long iMax)
	{
		return iValue < iMin ? iMin : (iValue > iMax ? iMax : iValue);
	}

	//--------------------------------------------------------------- currencies and counters
	public static void AddDimond(int iNum)
	{
		mPlayer.KeepData.Diamond = (uint)Clamp((long)mPlayer.KeepData.Diamond + iNum, 0, uint.MaxValue);
	}

	public static void AddMoney(int iNum)
	{
		mPlayer.Money = (int)Clamp((long)mPlayer.Money + iNum, 0, cMaxMoney);
	}

	public static void AddSilver(int iNum)
	{
		mPlayer.SMoney = (int)Clamp((long)mPlayer.SMoney + iNum, 0, cMaxSMoney);
	}

	public static void AddGBrand(int iNum)
	{
		mPlayer.GBrand = (byte)Clamp(mPlayer.GBrand + iNum, 0, byte.MaxValue);
	}

	public static void AddEdicts(int iNum)
	{
		mPlayer.Edicts = (ushort)Clamp(mPlayer.Edicts + iNum, 0, ushort.MaxValue);
	}

	public static void AddFShip(int iNum)
	{
		mPlayer.FShip = (uint)Clamp((long)mPlayer.FShip + iNum, 0, uint.MaxValue);
	}

	/// <summary>Adds a reward's material counts, entry by entry, to the player's materials.</summary>
	public static void AddMtarial(byte[] iMaterialAy)
	{
		if (iMaterialAy == null) return;
		if (mPlayer.MtarialAy == null) mPlayer.MtarialAy = new byte[iMaterialAy.Length];
		for (int i = 0; i < iMaterialAy.Length && i < mPlayer.MtarialAy.Length; i++)
			mPlayer.MtarialAy[i] = (byte)Clamp(mPlayer.MtarialAy[i] + iMaterialAy[i], 0, byte.MaxValue);
	}

	/// <summary>Adds iNum energy items of kind iKind (1-based, as TEnergyItemData.Index) to UGEAy.</summary>
	public static void AddEngeryItem(int iKind, int iNum)
	{
		if (mPlayer.UGEAy == null || iKind < 1 || iKind > mPlayer.UGEAy.Length) return;
		mPlayer.UGEAy[iKind - 1] = (byte)Clamp(mPlayer.UGEAy[iKind - 1] + iNum, 0, byte.MaxValue);
	}

	/// <summary>Counts energy refills bought today (BEC), which sets the next price and the limit.</summary>
	public static void AddBuyEnergerCount(int iNum)
	{
		mPlayer.BEC = (byte)Clamp(mPlayer.BEC + iNum, 0, byte.MaxValue);
	}

	/// <summary>The counts of the soldier and equipment stores, from the player record just received.</summary>
	public static void SetBoxNum()
	{
		mNowItemNum = mPlayer.ItemAy == null ? 0 : mPlayer.ItemAy.Length;
		mMaxItemNum = mPlayer.MaxBoxNum;
		mNowEItemNum = mPlayer.EItemAy == null ? 0 : mPlayer.EItemAy.Length;
		mMaxEItemNum = mPlayer.MaxEBoxNum;
	}

	/// <summary>Adds iNum soldier slots and counts one slot purchase today (BuyBoxNum).</summary>
	public static void AddKeepDataBox(int iNum)
	{
		mPlayer.MaxBoxNum = (ushort)Clamp(mPlayer.MaxBoxNum + iNum, 0, ushort.MaxValue);
		mMaxItemNum += iNum;
		mPlayer.KeepData.BuyBoxNum++;
	}

	/// <summary>Adds iNum equipment slots and counts one slot purchase today (BuyEBoxNum).</summary>
	public static void AddKeepDataEBox(int iNum)
	{
		mPlayer.MaxEBoxNum = (ushort)Clamp(mPlayer.MaxEBoxNum + iNum, 0, ushort.MaxValue);
		mMaxEItemNum += iNum;
		mPlayer.KeepData.BuyEBoxNum++;
	}

	/// <summary>
	/// Sets KeepData.VIP from the diamonds bought (KeepData.AddDia). It never lowers a level the
	/// server already gave.
	/// </summary>
	public static void SetVIP()
	{
		byte aVIP = 0;
		while (aVIP < cVIPDiamondAy.Length && mPlayer.KeepData.AddDia >= cVIPDiamondAy[aVIP]) aVIP++;
		if (aVIP > mPlayer.KeepData.VIP) mPlayer.KeepData.VIP = aVIP;
	}

	//--------------------------------------------------------------- diamond prices (of the signed-in player, or of the
	// given one: the server stand-in charges the same)
	public static int BuyEnergyNeedDiamond() { return BuyEnergyNeedDiamond(mPlayer); }

	public static int BuyEnergyNeedDiamond(TBaseType iPlayer)
	{
		return cEnergyBaseDia + cEnergyStepDia * iPlayer.BEC;
	}

	public static int BuyEnergeLimitCount() { return BuyEnergeLimitCount(mPlayer); }

	public static int BuyEnergeLimitCount(TBaseType iPlayer)
	{
		return cEnergyBuyBaseLimit + iPlayer.KeepData.VIP;
	}

	public static int SLatticeNeedDimand() { return SLatticeNeedDimand(mPlayer); }

	public static int SLatticeNeedDimand(TBaseType iPlayer)
	{
		return cLatticeBaseDia + cLatticeStepDia * iPlayer.KeepData.BuyBoxNum;
	}

	public static int ELatticeNeedDimand() { return ELatticeNeedDimand(mPlayer); }

	public static int ELatticeNeedDimand(TBaseType iPlayer)
	{
		return cLatticeBaseDia + cLatticeStepDia * iPlayer.KeepData.BuyEBoxNum;
	}

	public static int GetPVPCDNeedDiamond() { return GetPVPCDNeedDiamond(mPlayer); }

	public static int GetPVPCDNeedDiamond(TBaseType iPlayer)
	{
		return cPVPCDBaseDia + cPVPCDStepDia * iPlayer.PvPCD;
	}

	public static int PVPResetNeedDimond() { return PVPResetNeedDimond(mPlayer); }

	public static int PVPResetNeedDimond(TBaseType iPlayer)
	{
		return cPVPResetBaseDia + cPVPResetStepDia * iPlayer.NPNum;
	}

	public static int GetBuyPVPChallengeNumDia() { return GetBuyPVPChallengeNumDia(mPlayer); }

	public static int GetBuyPVPChallengeNumDia(TBaseType iPlayer)
	{
		return cPVPChallengeBaseDia + cPVPChallengeStepDia * iPlayer.BPVPCHNum;
	}

	public static int GetCrossServerPVPCDDiamond() { return GetCrossServerPVPCDDiamond(mPlayer); }

	public static int GetCrossServerPVPCDDiamond(TBaseType iPlayer)
	{
		return cDSPVPCDBaseDia + cDSPVPCDStepDia * iPlayer.DSPVP.CHN;
	}

	public static int GetBuyCrossServerPVPChallengeNumDia() { return GetBuyCrossServerPVPChallengeNumDia(mPlayer); }

	public static int GetBuyCrossServerPVPChallengeNumDia(TBaseType iPlayer)
	{
		return Math.Min(cDSPVPChallengeMaxDia, cDSPVPChallengeBaseDia + cDSPVPChallengeStepDia * iPlayer.DSPVP.BCHN);
	}

	/// <summary>Price of the next elite YY helper; 0 once today's VIP allowance is used up.</summary>
	public static int BuyYYHelpNeedDimond()
	{
		int aCap = cYYHelpCapAy[Math.Min((int)mPlayer.KeepData.VIP, cYYHelpCapAy.Length - 1)];
		if (mPlayer.YHSPNum >= aCap) return 0;
		return cYYHelpBaseDia + cYYHelpStepDia * mPlayer.YHSPNum;
	}

	//--------------------------------------------------------------- weapons
	// EItemAy entry iEquipRef - 1 (refs are 1-based, 0 = empty); 0 when there is none.
	static ushort EItemID(int iEquipRef)
	{
		if (iEquipRef <= 0 || mPlayer.EItemAy == null || iEquipRef > mPlayer.EItemAy.Length) return 0;
		return mPlayer.EItemAy[iEquipRef - 1].ID;
	}

	/// <summary>Weapon (EquipAy[0]) of soldier ItemAy[iItemIdx]; 0 if none.</summary>
	public static ushort GetWeaponID(int iItemIdx)
	{
		if (mPlayer.ItemAy == null || iItemIdx < 0 || iItemIdx >= mPlayer.ItemAy.Length) return 0;
		ushort[] aEquipAy = mPlayer.ItemAy[iItemIdx].EquipAy;
		return aEquipAy == null || aEquipAy.Length == 0 ? (ushort)0 : EItemID(aEquipAy[0]);
	}

	/// <summary>Sub-weapon (Equip2) of soldier ItemAy[iItemIdx]; 0 if none.</summary>
	public static ushort GetSubWeaponID(int iItemIdx)
	{
		if (mPlayer.ItemAy == null || iItemIdx < 0 || iItemIdx >= mPlayer.ItemAy.Length) return 0;
		return EItemID(mPlayer.ItemAy[iItemIdx].Equip2);
	}

	/// <summary>Weapon of the leader (first slot) of the fight team.</summary>
	public static ushort GetLeaderWeaponID()
	{
		if (mPlayer.TeamDataAy == null || mPlayer.FightTeamIDX >= mPlayer.TeamDataAy.Length) return 0;
		ushort[] aDataAy = mPlayer.TeamDataAy[mPlayer.FightTeamIDX].DataAy;
		return aDataAy == null || aDataAy.Length == 0 ? (ushort)0 : GetWeaponID(aDataAy[0] - 1);
	}

	//--------------------------------------------------------------- teams and fight power
	/// <summary>Makes team iTeamIdx the fight team (local only, nothing is sent).</summary>
	public static void ChangeTeam(int iTeamIdx)
	{
		if (mPlayer.TeamDataAy == null || iTeamIdx < 0 || iTeamIdx >= mPlayer.TeamDataAy.Length) return;
		mPlayer.FightTeamIDX = (byte)iTeamIdx;
	}

	public static int GetFightPower(int iAtk, int iHeal, int iHp)
	{
		return iAtk + iHeal * cPowerHealRate + iHp / cPowerHpDiv;
	}

	static TFileMonsterDataC FindMonster(int iID)
	{
		if (TFileMonster.Self == null || TFileMonster.Self.mMonster == null) return default(TFileMonsterDataC);
		return TFileMonster.Self.mMonster.FindData(iID);
	}

	// A soldier stat at level iLv: iBase at level 1 rising to iMax at iMaxLv along the curve
	// iGrowth (in %, 100 = straight line), plus the bonus points; a flash card multiplies it.
	// iKind: 0 HP, 1 attack, 2 heal.
	static int CalcStat(long iBase, long iMax, int iGrowth, int iLv, int iMaxLv, byte iMark, byte iBonus, int iKind)
	{
		double aRate = iMaxLv > 1 ? Math.Min(1.0, Math.Max(0.0, (iLv - 1.0) / (iMaxLv - 1.0))) : 0.0;
		aRate = Math.Pow(aRate, (iGrowth > 0 ? iGrowth : 100) / 100.0);
		double aValue = iBase + (iMax - iBase) * aRate + iBonus * cBonusPerPointAy[iKind];
		if (GMark.Is(iMark, cFlashCardBit)) aValue *= PuzzleConst.FlashCardTimes;
		return (int)Math.Floor(aValue + 0.5);
	}

	// Stat of equipment slot iSlot (0 weapon, 1 armour, 2 item) with its refine level, as TEquip counts it.
	static int EquipStat(TFMonsterEquipData[] iEquipAy, int iSlot)
	{
		if (iEquipAy == null || iSlot >= iEquipAy.Length || iEquipAy[iSlot].ID == 0) return 0;
		if (TEquip.Self == null || TEquip.Self.mData == null || !TEquip.Self.mData.IsHave(iEquipAy[iSlot].ID)) return 0;
		if (TWeaponRefineData.Self == null || TWeaponRefineData.Self.mWeaponRefineData == null) return 0;
		TPushFightEquip aEquip;
		aEquip.ID = iEquipAy[iSlot].ID;
		aEquip.AddLv = iEquipAy[iSlot].AddLv;
		aEquip.Mark = iEquipAy[iSlot].Mark;
		int aSum = 0;
		foreach (int aValue in TEquip.Self.GetEquipAttr(aEquip)) aSum += aValue;
		return aSum;
	}

	/// <summary>HP of a soldier: its own HP plus its armour.</summary>
	public static int GetPvpHP(TFMonsterData iData)
	{
		TFileMonsterDataC aM = FindMonster(iData.ID);
		return CalcStat(aM.HP, aM.MHP, aM.HPM, iData.LV, aM.MLV, iData.Mark, iData.HpBonus, 0) + EquipStat(iData.EDataAy, 1);
	}

	/// <summary>Heal of a soldier: its own heal plus its item.</summary>
	public static int GetPvpHeal(TFMonsterData iData)
	{
		TFileMonsterDataC aM = FindMonster(iData.ID);
		return CalcStat(aM.REB, aM.MRE, aM.REM, iData.LV, aM.MLV, iData.Mark, iData.RhpBonus, 2) + EquipStat(iData.EDataAy, 2);
	}

	/// <summary>The soldier's own attack (counted in its element EME).</summary>
	public static int GetPvpATKForSoldier(TFMonsterData iData)
	{
		TFileMonsterDataC aM = FindMonster(iData.ID);
		return CalcStat(aM.ATB, aM.MAT, aM.ATM, iData.LV, aM.MLV, iData.Mark, iData.AtkBonus, 1);
	}

	/// <summary>Attack of the soldier's weapon (counted in the weapon's element Status).</summary>
	public static int GetPvpATKForWeapon(TFMonsterData iData)
	{
		return EquipStat(iData.EDataAy, 0);
	}

	public static int GetPVPFightPower(TFMonsterData iData)
	{
		return GetFightPower(GetPvpATKForSoldier(iData) + GetPvpATKForWeapon(iData), GetPvpHeal(iData), GetPvpHP(iData));
	}

	//--------------------------------------------------------------- guild buildings
	/// <summary>Level of a guild building: the guild's level for the main castle, else the player's copy.</summary>
	public static byte GetGuildBuildingLv(eBuildingKind iKind)
	{
		switch (iKind)
		{
			case eBuildingKind.MainCastle: return GuildData.LV;
			case eBuildingKind.Weapon: return mPlayer.ATKLV;
			case eBuildingKind.Pharmacy: return mPlayer.HPLV;
			case eBuildingKind.Military: return mPlayer.RHPLV;
			case eBuildingKind.Wine: return mPlayer.ENGLV;
		}
		return 0;
	}

	/// <summary>
	/// Model bundle of a guild building, "GuildBuilding_Kind_N" with N = 1 for levels 1-2 up to 5 for
	/// 9-10 (the model changes at 3, 5, 7 and 9); empty at level 0, which has no building.
	/// </summary>
	public static string GetGuildBuildingBundleName(eBuildingKind iKind)
	{
		int aLv = GetGuildBuildingLv(iKind);
		if (aLv <= 0) return string.Empty;
		return "GuildBuilding_" + iKind + "_" + ((Math.Min(aLv, 10) + 1) / 2);
	}

	//--------------------------------------------------------------- invite code
	/// <summary>The invite code of a player: the ManID in base 36 (0-9, A-Z).</summary>
	public static string IDtoEntertainCode(uint iManID)
	{
		const string cDigits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		string aCode = string.Empty;
		do
		{
			aCode = cDigits[(int)(iManID % 36)] + aCode;
			iManID /= 36;
		} while (iManID > 0);
		return aCode;
	}
}

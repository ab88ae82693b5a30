using System;
using UnityEngine;

/// <summary>
/// The battle scene's board. The board play is not part of the project; this keeps the coming battle's stage and
/// monster waves (mData, from GMsgWar.mData when MMapChanSys.ToGame makes it) and whether the team is down, so
/// that a revive bought in the store (GMsgStore.Rec_Revive_Msg) lets the battle go on. It also counts the soldier
/// and equipment stats that fight power is made of.
/// </summary>
public class Puzzle : MonoBehaviour
{
	public static Puzzle Self;

	// Stat added per bonus point (HpBonus, AtkBonus, RhpBonus) for HP, attack and heal, as GManData counts them.
	private static readonly int[] cBonusPerPointAy = { 10, 5, 3 };
	// Bit of a soldier's Mark that makes it a flash card (stats times PuzzleConst.FlashCardTimes).
	private const int cFlashCardBit = 1;

	/// <summary>
	/// The stage and its monster waves, as the stage entry gave them.
	/// </summary>
	public TMissonResultType mData;

	/// <summary>
	/// The team's slots in the battle (0-4 the team, 5 the friend helper), built by the battle.
	/// </summary>
	public MPetBtn[] mPetBtn = new MPetBtn[6];

	private bool mIsDead;

	void Awake()
	{
		Self = this;
		mData = GMsgWar.mData;
	}

	/// <summary>
	/// The revive was paid: the team stands up again and the battle goes on.
	/// </summary>
	public void StoreRevive()
	{
		mIsDead = false;
		Debug.Log("Puzzle.StoreRevive");
	}

	/// <summary>
	/// A soldier stat at level iLv: iBase at level 1 rising to iMax at iMaxLv along the curve iGrowth (in %, 100 =
	/// straight line), plus the bonus points; a flash card multiplies it. iKind: 0 HP, 1 attack, 2 heal.
	/// </summary>
	public static int CalcStats(long iBase, long iMax, int iGrowth, int iLv, int iMaxLv, byte iMark, byte iBonus, int iKind)
	{
		double aRate = iMaxLv > 1 ? Math.Min(1.0, Math.Max(0.0, (iLv - 1.0) / (iMaxLv - 1.0))) : 0.0;
		aRate = Math.Pow(aRate, (iGrowth > 0 ? iGrowth : 100) / 100.0);
		double aValue = iBase + (iMax - iBase) * aRate + iBonus * cBonusPerPointAy[iKind];
		if (GMark.Is(iMark, cFlashCardBit)) aValue *= PuzzleConst.FlashCardTimes;
		return (int)Math.Floor(aValue + 0.5);
	}

	/// <summary>
	/// The stat an equipment item adds: its value plus the refine bonus of its level, raised when it is locked
	/// (as TEquip.GetEquipAttr counts it).
	/// </summary>
	public static int CalcToolStats(TFileEquipDataC iEquip, TWeaponRefineStatusAdd iRefine, TSaveEItem iItem)
	{
		int aValue = iEquip.AValue;
		if (iEquip.PKind <= iRefine.TotalBonus.Length)
			aValue += iRefine.TotalBonus[iEquip.PKind - 1];
		if (GMark.Is(iItem.Mark, (int)EitemMark.Lock))
			aValue = Mathf.FloorToInt(aValue * PuzzleConst.FlashCardTimes + 0.5f);
		return aValue;
	}
}

/*
 * Checks the game tables that the shared "Game" fixture loads: row counts per loader, UI text
 * lookup by id, special-attack lookup, the equipment stat array and the generic sorted table's key
 * rules. The collection attribute makes xUnit share one fixture, so the tables are loaded once and
 * every test reads them in place.
 */
using UnityEngine;
using Xunit;

[Collection("Game")]
public class TableTests
{
	/// <summary>
	/// The fixture is taken only so that xUnit builds it before this class runs.
	/// </summary>
	public TableTests(GameFixture iGame) { }

	[Fact]
	public void LoadersFillTheirTablesFromTheBundles()
	{
		Assert.Equal(11, TFileMonster.Self.mMonster.Count);
		Assert.Equal(5, TEquip.Self.mData.Count);
		Assert.Equal(4, TWeaponRefineData.Self.mWeaponRefineData.Count);
		Assert.Equal(4, TDataManger.Self.mNGUIDataAy.Count);
		Assert.Equal("Start", TUITextManager.Self.GetUIText(1));
		// An id with no row gives an empty string, not null and not an exception.
		Assert.Equal("", TUITextManager.Self.GetUIText(999999));
		// Each row holds one id: both texts of rows once merged, and the PVP team screen's labels.
		Assert.Equal(new[] { "Secret store", "Card points", "MyCard", "Buy", "Team ", "Cancel", "Don't ask again", "Equipment", "Total cost" },
			System.Array.ConvertAll(new[] { 10179, 10182, 200418, 200147, 10018, 100002, 201103, 200206, 200220 }, TUITextManager.Self.GetUIText));
		Assert.Equal("Nobody has cleared this stage yet.", TUITextManager.Self.GetUIText(201079));
	}

	[Fact]
	public void SpecialAttackComesFromTheWeaponOrElseTheMonster()
	{
		Assert.Equal(1, TFileMonster.Self.GetSpAtk(1001));
		Assert.Equal(3, TFileMonster.Self.GetSpAtk(1002));
	}

	[Fact]
	public void EquipmentStatsFillTheSlotOfItsKindWithRefineAndLockBonus()
	{
		// Mark is a bit set, so a locked piece sets the bit at position EitemMark.Lock.
		int[] aPlain = TEquip.Self.GetEquipAttr(new TPushFightEquip { ID = 2002, AddLv = 1, Mark = 0 });
		int[] aLocked = TEquip.Self.GetEquipAttr(new TPushFightEquip { ID = 2001, AddLv = 2, Mark = 1 << (int)EitemMark.Lock });

		Assert.Equal(13, aPlain.Length);
		// The plain item's value goes to slot 2: 200 plus 11 at refine level 1.
		Assert.Equal(200 + 11, aPlain[2]);
		// The sum of slots 0 to 3 is also 211, so the other stat slots stay zero.
		Assert.Equal(211, aPlain[0] + aPlain[1] + aPlain[2] + aPlain[3]);
		// The locked sum (120 + 30 = 150) is scaled by FlashCardTimes and rounded to the nearest
		// integer by adding 0.5 before flooring.
		Assert.Equal(Mathf.FloorToInt((120 + 30) * PuzzleConst.FlashCardTimes + 0.5f), aLocked[1]);
		// A default equip still yields a 13-slot array of zeros, not null.
		Assert.Equal(new int[13], TEquip.Self.GetEquipAttr(new TPushFightEquip()));
	}

	[Fact]
	public void SortedTableSkipsARepeatedKeyAndAnswersDefaultForAMissingOne()
	{
		var aTable = new TSortMgr<string>();
		Assert.NotEqual(-1, aTable.Add(5, "five"));
		Assert.NotEqual(-1, aTable.Add(2, "two"));
		// A repeated key returns -1 and keeps the first value, as the next line confirms.
		Assert.Equal(-1, aTable.Add(5, "again"));

		Assert.Equal("five", aTable.FindData(5));
		// A missing key gives default(T), which is null for string.
		Assert.Null(aTable.FindData(3));
		Assert.False(aTable.IsHave(3));
		Assert.Equal(2, aTable.Count);
	}
}

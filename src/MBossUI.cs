using UnityEngine;

/// <summary>
/// The world boss screen over the boss map: the boss (mBossID with weapon mBossWeaponID, mBossHp left) that
/// MNpcManager builds, and the fight button, also sent by a click on the boss, which attacks it.
/// </summary>
public class MBossUI : MBaseUI
{
	public static uint mBossHp;
	public static int mBossID;
	public static ushort mBossWeaponID;
	// The player's own attack is on its way: the next boss strike aims at the player's role (MNpcManager.GetPlayerPos).
	public static bool mSelfAttack;

	public void Init()
	{
		SetBtn("FightBtn", "FightBtnEvent");
	}

	/// <summary>
	/// The boss map is entered: the boss screen is shown.
	/// </summary>
	public void ToBossUI()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
	}

	/// <summary>
	/// Attacks the world boss (GMsgPVP kind 1, as the revive purchase re-sends it).
	/// </summary>
	private void FightBtnEvent()
	{
		mSelfAttack = true;
		GMsgPVP.Send_WorldBoss_Msg(1);
	}
}

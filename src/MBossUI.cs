using UnityEngine;

/// <summary>
/// The world boss screen over the boss map: the boss (mBossID with weapon mBossWeaponID, mBossHp left, shown in
/// Word_HP) that MNpcManager builds, and the fight button, also sent by a click on the boss, which attacks it; after
/// a hit the next attack waits out a cool-down (as the guild boss's) or buys it (store kind 9, which attacks). The
/// top bar's back button leaves for the normal map.
/// </summary>
public class MBossUI : MBaseUI
{
	// The cool-down after a hit (seconds).
	private const float cCDTime = 60f;

	public static uint mBossHp;
	public static int mBossID;
	public static ushort mBossWeaponID;
	// The player's own attack is on its way: the next boss strike aims at the player's role (MNpcManager.GetPlayerPos).
	public static bool mSelfAttack;
	// Time.realtimeSinceStartup at which the cool-down ends.
	private static float sCDEnd;

	private TextMesh mHpText;

	public void Init()
	{
		SetBtn("FightBtn", "FightBtnEvent");
		mHpText = GetComponent<TextMesh>("Word_HP");
	}

	/// <summary>
	/// The boss map is entered: the boss screen is shown.
	/// </summary>
	public void ToBossUI()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		mHpText.text = mBossHp.ToString();
		TMainUIManger.Self.BackBtn("ToNormalMap", TMainUIManger.Self.mUI.gameObject, TUITextManager.Self.GetUIText(TFileMonster.Self.mMonster.FindData(mBossID).NameID));
	}

	/// <summary>
	/// The player's attack (iOwn) or another player's hit the boss for iInjure: its HP shown; the player's starts the
	/// cool-down.
	/// </summary>
	public void Hit(uint iInjure, bool iOwn)
	{
		Debug.Log("MBossUI.Hit " + iInjure + ", HP " + mBossHp);
		mHpText.text = mBossHp.ToString();
		if (iOwn)
			sCDEnd = Time.realtimeSinceStartup + cCDTime;
	}

	/// <summary>
	/// Attacks the world boss (GMsgPVP kind 1, as the revive purchase re-sends it); during the cool-down the attack is
	/// bought, once confirmed (its price by VIP level, as the guild boss's box asks it).
	/// </summary>
	private void FightBtnEvent()
	{
		if (Time.realtimeSinceStartup < sCDEnd)
		{
			MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.TwoBtn, TUITextManager.Self.GetUIText(100001), TUITextManager.Self.GetUIText(100002),
				string.Empty, TUITextManager.Self.GetUIText(GManData.mPlayer.KeepData.VIP >= 3 ? 200755 : 200609), BuyAttack, null, true));
			return;
		}
		mSelfAttack = true;
		GMsgPVP.Send_WorldBoss_Msg(1);
	}

	private void BuyAttack()
	{
		mSelfAttack = true;
		GMsgStore.Send_StoreBuy_Msg(9, 0.0);
	}
}

/*
 * Drives the guild boss screen: Init wires the buttons and labels once, and the refresh methods
 * then update the boss title, health bar, damage ranking and countdown from static boss and rank
 * data that outside code fills in. Handlers for attack, start, replay, team building and leaving
 * do nothing while a team is being chosen; ShowTeamEvent sets that flag, and ShowUI or
 * BackToGuildBoss clears it. An attack passes a phase and cooldown check, then an optional
 * confirmation box and a store purchase. SetBossBloodData shows each hit and runs the death
 * sequence once HP reaches zero, while Update cycles animations on timers keyed to
 * TGuildBossTime.BossStatus and turns off finished effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class MGuildBossUI : MBaseUI
{
	/// <summary>
	/// One row of the damage ranking: the place, the player's name and the total damage that player
	/// dealt.
	/// </summary>
	public struct TInjureRankData
	{
		public int Rank;
		public string Name;
		public uint AtkValue;

		public TInjureRankData(int iRank, string iName, uint iAtkValue)
		{
			Rank = iRank;
			Name = iName;
			AtkValue = iAtkValue;
		}
	}

	/// <summary>
	/// Boss state as the screen shows it. Hit overwrites HP, while MHP stays fixed and is the
	/// divisor for every percentage shown here.
	/// </summary>
	public struct TBossData
	{
		public ushort ID;
		public uint HP;
		public uint MHP;
		public byte LV;
		public ushort WeaponID;

		public TBossData(ushort iID, uint iHP, uint iMHP, byte iLV, ushort iWeaponID)
		{
			ID = iID;
			HP = iHP;
			MHP = iMHP;
			LV = iLV;
			WeaponID = iWeaponID;
		}

		/// <summary>
		/// Fraction of health left, from 0 to 1. For example, HP 300 of MHP 1200 gives 0.25, which
		/// the bar uses directly and the label shows as 25.00%.
		/// </summary>
		public float Percent
		{
			get
			{
				return (float)HP / (float)MHP;
			}
		}

		/// <summary>
		/// Takes the current HP as given instead of subtracting damage, so repeated calls with the
		/// same value change nothing.
		/// </summary>
		public void Hit(uint iNowHP)
		{
			HP = iNowHP;
		}

		public override string ToString()
		{
			return "BossID:" + ID + " BossLv:" + LV + "  BossHp:" + HP + "  BossMaxHp:" + MHP;
		}
	}

	public struct TCBResult
	{
		public int Diamond;

		public int Money;

		public int Reputation;

		public int Contribution;

		public byte GBrand;

		public int SportPoint;

		public int Medal;

		public byte[] MaterialAy;

		public byte[] UGEAy;

		public byte GiftCount;

		public byte Kind;

		public byte Kind2;
	}

	/// <summary>
	/// Number of ranking rows that are built and filled; mInjureRankData, the row arrays and every
	/// loop over the rows use this size.
	/// </summary>
	public const int cInjureObjCount = 5;

	public static MGuildBossUI Self;

	/// <summary>
	/// Backing store for mBossData; it is static, so it keeps its value while the screen is hidden
	/// and shown again.
	/// </summary>
	public static TBossData sBossData;

	/// <summary>
	/// The mBossData setter sets this and ShowUI clears it, so it tells whether boss data arrived
	/// after the screen was last shown.
	/// </summary>
	public static bool sIsDataSet;

	/// <summary>
	/// Listed ranking rows, written from outside and copied onto the labels by SetRankData.
	/// </summary>
	public static TInjureRankData[] mInjureRankData = new TInjureRankData[cInjureObjCount];

	/// <summary>
	/// Damage of the latest hit; SetBossBloodData prints it on the floating number and turns on the
	/// Light child when it is 10000 or more.
	/// </summary>
	public static uint mBossInjure;

	private GameObject mBloodSparkObj;

	private GameObject mAttackLight;

	private GameObject mBillboardOn;

	private GameObject mBillboardOff;

	private GameObject mAttackBtn;

	private GameObject mStartBtn;

	/// <summary>
	/// True while the team-building screen is open; most button handlers do nothing while it is
	/// set.
	/// </summary>
	private bool mIsTeamSelect;

	private GameObject[] mInjureRankObj;

	private TextMesh[] mInjureRankText;

	private TextMesh[] mInjureNameText;

	private TextMesh[] mInjureValueText;

	private TextMesh[] mInjurePercentText;

	private GameObject mNowRankObj;

	private TextMesh mNowRankText;

	private TextMesh mNowNameText;

	private TextMesh mNowValueText;

	private TextMesh mNowPercentText;

	/// <summary>
	/// Player's own place in the ranking; 0 is shown as "&gt;50.".
	/// </summary>
	public static byte mNowRank;

	public static uint mNowAtkValue;

	public static byte mBestRank;

	public static uint mBestAtkValue;

	private UILabel mBossCDTime;

	private TextMesh mBossName;

	private TextMesh mActivityTitle;

	private TextMesh mActivityTime;

	private UISlider mBossBloodBar;

	private TextMesh mBossBloodText;

	/// <summary>
	/// Set in this class whenever an attack request goes out, either directly when the cooldown is
	/// over or through ClearCD.
	/// </summary>
	public static bool mPlayerAttack;

	/// <summary>
	/// Whether a confirmation box appears before paying to skip the cooldown; the OnOffBtn toggles
	/// it.
	/// </summary>
	private bool mAskConsumptionOn;

	private TextMesh mAskConsumptionText;

	private MObjectShake_2 mShake;

	/// <summary>
	/// Seconds since the last idle or fight animation was chosen; Update resets it and sometimes
	/// sets it ahead to shorten the next wait.
	/// </summary>
	private float mBossAniTime;

	private ParticleSystem mDustParticle;

	/// <summary>
	/// Index into mEffectName, taken from the boss monster's EME value in LoadEffect.
	/// </summary>
	private byte mBossEME;

	/// <summary>
	/// Latest bundle handed to FinishEffectData; LoadEffect builds each effect from it after the
	/// load yields.
	/// </summary>
	private Object[] mEffectBundle;

	private List<GameObject> mBigEffect;

	private List<GameObject> mSmallEffect;

	/// <summary>
	/// Effect currently playing; Update turns it off once mEffectParticle has stopped.
	/// </summary>
	private GameObject mNowEffect;

	private ParticleSystem mEffectParticle;

	/// <summary>
	/// Effect names per EME value. Row 0 is empty, so a boss with that value loads no effects. In
	/// each row the first two names become small effects and the rest big ones; row 3, for example,
	/// gives small E00607 and E00201 and big E00203 and E00207.
	/// </summary>
	private string[][] mEffectName = new string[6][]
	{
		new string[0],
		new string[3] { "E00105", "E00416", "E00504" },
		new string[3] { "E00304", "E00312", "E00314" },
		new string[4] { "E00607", "E00201", "E00203", "E00207" },
		new string[4] { "E00417", "E00521", "E00413", "E00508" },
		new string[3] { "E00617", "E00637", "E00641" }
	};

	/// <summary>
	/// The order matters for GetBossAnimationNumber, which draws from the first 3, 4 or 5 entries,
	/// so Dizzy and Weak appear only at lower health.
	/// </summary>
	private eSangoAnim[] mBossFightAnimation = new eSangoAnim[5]
	{
		eSangoAnim.Provoke,
		eSangoAnim.Pride,
		eSangoAnim.Def,
		eSangoAnim.Dizzy,
		eSangoAnim.Weak
	};

	/// <summary>
	/// Entries 0 and 1 go with small effects and 2 to 4 with big ones; Update checks all five so it
	/// does not interrupt an attack.
	/// </summary>
	private eSangoAnim[] mBossAttackAnimation = new eSangoAnim[5]
	{
		eSangoAnim.Atk1,
		eSangoAnim.Atk2,
		eSangoAnim.SpAtk1,
		eSangoAnim.SpAtk2,
		eSangoAnim.SpAtk3
	};

	/// <summary>
	/// Picked at random every 20 seconds while the boss waits; index 0 also shakes the camera.
	/// </summary>
	private eSangoAnim[] mBossOpenAnimation = new eSangoAnim[4]
	{
		eSangoAnim.Jump,
		eSangoAnim.Angry,
		eSangoAnim.Pride,
		eSangoAnim.Provoke
	};

	public static TBossData mBossData
	{
		get
		{
			return sBossData;
		}
		set
		{
			sBossData = value;
			sIsDataSet = true;
		}
	}

	/// <summary>
	/// HP is unsigned, so this is true only when HP is exactly zero.
	/// </summary>
	private bool mBossDie
	{
		get
		{
			return mBossData.HP <= 0;
		}
	}

	/// <summary>
	/// Finds and configures every widget once and stores the references the other members use. A
	/// few members check these references for null; the rest assume Init has already run.
	/// </summary>
	public void Init()
	{
		mBigEffect = new List<GameObject>();
		mSmallEffect = new List<GameObject>();
		mShake = MGameSys.Self.mCamera3D.gameObject.AddComponent<MObjectShake_2>();
		mDustParticle = MLobbyMap.Self.mMapObj.GetComponent<ParticleSystem>("E00103/E00103_View");
		UIEventListener listener = this.AddComponent<UIEventListener>("BackBth");
		listener.onClick = BackEvent;
		mAttackBtn = this.FindChild("BCBtn").gameObject;
		mAttackBtn.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		UIButtonScale buttonScale = mAttackBtn.GetComponent<UIButtonScale>();
		Object.Destroy(buttonScale);
		listener = mAttackBtn.AddComponent<UIEventListener>();
		listener.onClick = BCBtnEvent;
		mBossCDTime = listener.GetComponent<UILabel>("Word_Time");
		mBossCDTime.transform.localPosition = new Vector3(1f, -69f, -88f);
		// A DateTime of zero ticks formats as "00:00:00", the resting text of the countdown.
		mBossCDTime.text = new DateTime(0L).ToString("HH:mm:ss");
		mAttackBtn.SetActive(false);
		mStartBtn = this.FindChild("StartBth").gameObject;
		TextMesh label = mStartBtn.GetComponent<TextMesh>("Word_1");
		label.text = TUITextManager.Self.GetUIText(101170);
		// Only a member entry that matches the player and has mPost equal to 1 gets a click
		// handler and the other label on the start button; for anyone else the button has no
		// listener.
		for (int i = 0; i < GManData.GuildData.Member.Length; i++)
		{
			if (GManData.GuildData.Member[i].mManID == GManData.mPlayer.ManID && GManData.GuildData.Member[i].mPost == 1)
			{
				listener = mStartBtn.AddComponent<UIEventListener>();
				listener.onClick = StartEvent;
				label.text = TUITextManager.Self.GetUIText(101171);
			}
		}
		listener = this.AddComponent<UIEventListener>("TeamBuildBth");
		listener.onClick = ShowTeamEvent;
		label = listener.GetComponent<TextMesh>("Word_1");
		TDynamicTextManager.Self.AddFont(label);
		listener = this.AddComponent<UIEventListener>("RankFrame/OnOffBtn");
		listener.onClick = ChangeDiamondConsumptionStatus;
		label = listener.GetComponent<TextMesh>("Word");
		TDynamicTextManager.Self.AddFont(label);
		label.text = TUITextManager.Self.GetUIText(200741);
		mAskConsumptionOn = true;
		mAskConsumptionText = listener.GetComponent<TextMesh>("Word_2");
		TDynamicTextManager.Self.AddFont(mAskConsumptionText);
		mAskConsumptionText.text = TUITextManager.Self.GetUIText(200738);
		listener = this.AddComponent<UIEventListener>("BtnReplay");
		listener.onClick = Replay;
		GMsgWar.mLeftName = GManData.mPlayer.Name;
		// The boss name comes from its monster entry, so mBossData must already hold the boss ID
		// when Init runs.
		GMsgWar.mRightName = TUITextManager.Self.GetUIText(TFileMonster.Self.mMonster.FindData(mBossData.ID).NameID);
		mBillboardOn = this.FindChild("BtnShow").gameObject;
		listener = mBillboardOn.AddComponent<UIEventListener>();
		listener.onClick = BillboardOff;
		mBillboardOff = this.FindChild("BtnHide").gameObject;
		listener = mBillboardOff.AddComponent<UIEventListener>();
		listener.onClick = BillboardOn;
		mBossBloodBar = this.GetComponent<UISlider>("Blood/Bar");
		mBossBloodText = this.GetComponent<TextMesh>("Blood/Word_Num");
		TDynamicTextManager.Self.AddFont(mBossBloodText);
		mBossBloodText.gameObject.LocalPostion(new Vector3(20.0019f, 6.626434f, -50f));
		mBossBloodText.gameObject.LocalScale(new Vector3(2f, 1f, 1f));
		mBossName = this.GetComponent<TextMesh>("Title/Word_Name");
		TDynamicTextManager.Self.AddFont(mBossName);
		mBossName.text = string.Empty;
		mActivityTitle = this.GetComponent<TextMesh>("Title/Word_End");
		mActivityTitle.transform.localPosition = new Vector3(347.9746f, 552.9578f, 15.96928f);
		TDynamicTextManager.Self.AddFont(mActivityTitle);
		mActivityTitle.text = string.Empty;
		mActivityTime = this.GetComponent<TextMesh>("Title/Word_Time");
		mActivityTime.transform.localPosition = new Vector3(350.2233f, 552.9578f, 15.96928f);
		TDynamicTextManager.Self.AddFont(mActivityTime);
		mActivityTime.text = string.Empty;
		// Template for hit numbers. BloodNum is moved under this inactive object, and
		// SetBossBloodData clones the template for each hit.
		mBloodSparkObj = new GameObject("BossBloodSpark");
		mBloodSparkObj.transform.parent = base.transform;
		mBloodSparkObj.transform.localPosition = Vector3.zero;
		mBloodSparkObj.transform.localScale = Vector3.one;
		Transform bloodNum = this.FindChild("BloodNum");
		bloodNum.parent = mBloodSparkObj.transform;
		bloodNum.localScale = Vector3.one;
		mBloodSparkObj.SetActive(false);
		// Template for the light trail; LightAttackBoss clones it for each hit.
		GameObject atkLightPrefab = Resources.Load("Puzzle/AtkLight") as GameObject;
		mAttackLight = Object.Instantiate(atkLightPrefab) as GameObject;
		TextMesh title = this.GetComponent<TextMesh>("RankFrame/Word_Title");
		TDynamicTextManager.Self.AddFont(title);
		title.text = TUITextManager.Self.GetUIText(200564).ToHtmlColor("#ffff00");
		title = this.GetComponent<TextMesh>("RankFrame/Word_Now");
		TDynamicTextManager.Self.AddFont(title);
		title.text = TUITextManager.Self.GetUIText(200565).ToHtmlColor("#ffff00");
		mInjureRankObj = new GameObject[cInjureObjCount];
		mInjureRankText = new TextMesh[cInjureObjCount];
		mInjureNameText = new TextMesh[cInjureObjCount];
		mInjureValueText = new TextMesh[cInjureObjCount];
		mInjurePercentText = new TextMesh[cInjureObjCount];
		// Row 0 is the scene's own row. Rows 1 to 4 are copies, each placed 28 units lower; row 4,
		// for example, sits at y = -100 - 4 × 28 = -212.
		mInjureRankObj[0] = this.FindChild("Rank").gameObject;
		mInjureRankObj[0].LocalPostion(new Vector3(-316.2571f, -100f, -55.2f));
		for (int j = 1; j < cInjureObjCount; j++)
		{
			mInjureRankObj[j] = GBuild.BuildGameObject(mInjureRankObj[0]);
			mInjureRankObj[j].transform.parent = base.transform;
			mInjureRankObj[j].LocalPostion(new Vector3(-316.2571f, -100f - j * 28f, -55.2f));
			mInjureRankObj[j].LocalScale(Vector3.one);
		}
		for (int k = 0; k < cInjureObjCount; k++)
		{
			mInjureRankText[k] = mInjureRankObj[k].GetComponent<TextMesh>("Word_Rank");
			mInjureNameText[k] = mInjureRankObj[k].GetComponent<TextMesh>("Word_Name");
			mInjureValueText[k] = mInjureRankObj[k].GetComponent<TextMesh>("Word_ATK");
			mInjurePercentText[k] = mInjureRankObj[k].GetComponent<TextMesh>("Word_Percent");
			mInjureRankText[k].text = string.Empty;
			mInjureNameText[k].text = string.Empty;
			mInjureValueText[k].text = string.Empty;
			mInjurePercentText[k].text = string.Empty;
			TDynamicTextManager.Self.AddFont(mInjureRankText[k]);
			TDynamicTextManager.Self.AddFont(mInjureNameText[k]);
			TDynamicTextManager.Self.AddFont(mInjureValueText[k]);
			TDynamicTextManager.Self.AddFont(mInjurePercentText[k]);
		}
		// The player's own row is one more copy of row 0, placed below the five listed rows at y
		// -254.515.
		mNowRankObj = GBuild.BuildGameObject(mInjureRankObj[0]);
		mNowRankObj.transform.parent = base.transform;
		mNowRankObj.LocalScale(Vector3.one);
		mNowRankObj.LocalPostion(new Vector3(-316.2571f, -254.515f, -55.2f));
		mNowRankText = mNowRankObj.GetComponent<TextMesh>("Word_Rank");
		mNowNameText = mNowRankObj.GetComponent<TextMesh>("Word_Name");
		mNowValueText = mNowRankObj.GetComponent<TextMesh>("Word_ATK");
		mNowPercentText = mNowRankObj.GetComponent<TextMesh>("Word_Percent");
		mNowRankText.text = string.Empty;
		mNowNameText.text = string.Empty;
		mNowValueText.text = string.Empty;
		mNowPercentText.text = string.Empty;
		TDynamicTextManager.Self.AddFont(mNowRankText);
		TDynamicTextManager.Self.AddFont(mNowNameText);
		TDynamicTextManager.Self.AddFont(mNowValueText);
		TDynamicTextManager.Self.AddFont(mNowPercentText);
		// The ranking starts hidden; ShowUI shows it once the boss phase is Start or End.
		ShowRankData(false);
		// Must be set before LoadEffect starts, because LoadEffect reads Self.FinishEffectData as
		// its callback before its first yield.
		Self = this;
		base.gameObject.transform.localPosition += new Vector3(0f, 0f, 280f);
		MGameSys.DoStartCoroutine(LoadEffect());
	}

	public void Free()
	{
		Object.Destroy(base.gameObject);
	}

	private void BackEvent(GameObject iObj)
	{
		// Shows a two-button box whose confirm action is BackToGuildLobby.
		TInfoBoxData info = new TInfoBoxData(eBoxType.TwoBtn, TUITextManager.Self.GetUIText(101000), TUITextManager.Self.GetUIText(101001), string.Empty, TUITextManager.Self.GetUIText(101180), BackToGuildLobby, null, false, true, true, string.Empty, null);
		MInfoBox.Self.ShowBox(info);
	}

	private void BackToGuildLobby()
	{
		if (!mIsTeamSelect)
		{
			GMsgPVP.Send_GuildBoss_Msg(3);
			TMainUIManger.Self.mUI.ToGuildScene();
			MNpcManager.mOnLineFriendManID.Clear();
			// Removes the shake component that Init added to the 3D camera, so it does not stay
			// behind after leaving.
			Object.Destroy(mShake);
			if (MNpcManager.mGBossPlayerList != null)
			{
				MNpcManager.mGBossPlayerList.Clear();
			}
			if (MNpcManager.mGBossPlayerManID != null)
			{
				MNpcManager.mGBossPlayerManID.Clear();
			}
			UnShow();
		}
	}

	/// <summary>
	/// Public entry for an attack that runs the same checks as the attack button.
	/// </summary>
	public void FightEvent()
	{
		BCBtnEvent(null);
	}

	private void BCBtnEvent(GameObject iObj)
	{
		// No attack is allowed while choosing a team, once the boss is dead, or outside the Start
		// phase.
		if (mIsTeamSelect || mBossDie || TGuildBossTime.BossStatus != TGuildBossTime.eBossStatus.Start)
		{
			return;
		}
		// With the cooldown over, the request goes out at once; otherwise the cooldown must be
		// paid off through ClearCD.
		if (TGuildBossTime.IsCDTimeZero)
		{
			mPlayerAttack = true;
			GMsgPVP.Send_GuildBoss_Msg(1);
			return;
		}
		if (mAskConsumptionOn)
		{
			TInfoBoxData info = default(TInfoBoxData);
			info.BoxType = eBoxType.TwoBtn;
			info.OkText = TUITextManager.Self.GetUIText(100001);
			info.CancelText = TUITextManager.Self.GetUIText(100002);
			info.TitleText = string.Empty;
			info.IsTitle = true;
			info.IsBlack = true;
			info.IsTextMiddle = false;
			info.CancelEvent = null;
			info.OkEvent = ClearCD;
			info.MiddleText = string.Empty;
			info.MiddleEvent = null;
			// Players at VIP 3 or above see different box text; both boxes confirm into ClearCD.
			if (GManData.mPlayer.KeepData.VIP >= 3)
			{
				info.ContentText = TUITextManager.Self.GetUIText(200755);
			}
			else
			{
				info.ContentText = TUITextManager.Self.GetUIText(200609);
			}
			MInfoBox.Self.ShowBox(info);
		}
		else
		{
			ClearCD();
		}
	}

	private void ShowTeamEvent(GameObject iObj)
	{
		if (mIsTeamSelect)
		{
			return;
		}
		// Set before the manager check, so a second click while the team screen is still loading
		// is ignored.
		mIsTeamSelect = true;
		if (TPVPTeamBuildManager.Self != null && TSoldierListManager.Self != null && TSoldierInfoManager.Self != null)
		{
			TPVPTeamBuildManager.Self.mUI.gameObject.SetActive(true);
			TPVPTeamBuildManager.Self.mUI.GuildBossToPVPTeamBuild();
		}
		else
		{
			MGameSys.DoStartCoroutine(BuildTeam());
		}
	}

	/// <summary>
	/// Opens the connection screen, initialises the team, soldier list and soldier info managers
	/// one after another, then shows team building and closes the connection screen.
	/// </summary>
	private IEnumerator BuildTeam()
	{
		TConnectManager.Self.Open(true, 1);
		yield return MGameSys.DoStartCoroutine(TPVPTeamBuildManager.Init());
		yield return MGameSys.DoStartCoroutine(TSoldierListManager.Init());
		yield return MGameSys.DoStartCoroutine(TSoldierInfoManager.Init());
		TPVPTeamBuildManager.Self.mUI.gameObject.SetActive(true);
		TPVPTeamBuildManager.Self.mUI.GuildBossToPVPTeamBuild();
		TConnectManager.Self.Open(false, 1);
	}

	private void Replay(GameObject iObj)
	{
		if (!mIsTeamSelect)
		{
			// The members built leave the map (the player stays) and the reply builds those the server lists, from the
			// guild asked anew (members who joined since included).
			foreach (uint aManID in MNpcManager.mGBossPlayerList.FindAll(x => x != GManData.mPlayer.ManID))
				MNpcManager.Self.RemovePlayer(aManID);
			MNpcManager.mGBossPlayerList.RemoveAll(x => x != GManData.mPlayer.ManID);
			GMsgGuild.Send_GuildData_Msg();
			GMsgPVP.Send_GuildBoss_Msg(4);
		}
	}

	/// <summary>
	/// Flips whether BCBtnEvent asks before paying for the cooldown, and updates the label to
	/// match.
	/// </summary>
	private void ChangeDiamondConsumptionStatus(GameObject iObj)
	{
		if (!mIsTeamSelect)
		{
			if (mAskConsumptionOn)
			{
				mAskConsumptionOn = false;
				mAskConsumptionText.text = TUITextManager.Self.GetUIText(200739);
			}
			else
			{
				mAskConsumptionOn = true;
				mAskConsumptionText.text = TUITextManager.Self.GetUIText(200738);
			}
		}
	}

	private void StartEvent(GameObject iObj)
	{
		if (!mIsTeamSelect)
		{
			GMsgPVP.Send_GuildBoss_Msg(7);
		}
	}

	/// <summary>
	/// Starts a 60-second cooldown.
	/// </summary>
	public void CDStart()
	{
		TGuildBossTime.mCDTime = 60f;
	}

	/// <summary>
	/// Marks the attack and sends the store purchase that pays for it. It does no checks of its
	/// own; BCBtnEvent does them before calling it.
	/// </summary>
	public void ClearCD()
	{
		mPlayerAttack = true;
		GMsgStore.Send_StoreBuy_Msg(9, 0.0);
	}

	/// <summary>
	/// Requests fresh data, clears the team-select and data-arrived flags, then refreshes every
	/// display from the current static data; the ranking is shown only in the Start or End phase.
	/// </summary>
	public void ShowUI()
	{
		GMsgPVP.Send_GuildBoss_Msg(8);
		mIsTeamSelect = false;
		sIsDataSet = false;
		base.gameObject.SetActive(true);
		SetTitle();
		SetBossBloodBar();
		SetRankData();
		if (TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.Start || TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.End)
		{
			ShowRankData(true);
		}
		TMainUIManger.Self.mUI.ShowSystem();
		MGameSys.DoStartCoroutine(MNpcManager.Self.BuildGuildBossPlayer());
	}

	public void HideUI()
	{
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Leaving team building re-enables the handlers and rebuilds the player's avatar.
	/// </summary>
	public void BackToGuildBoss()
	{
		mIsTeamSelect = false;
		MNpcManager.Self.BuildGuildBossMyAvator();
	}

	/// <summary>
	/// Loads each effect named in this boss's row, one after another. FinishEffectData stores the
	/// bundle before Extension.Build uses it, and a null bundle skips that name.
	/// </summary>
	private IEnumerator LoadEffect()
	{
		mBossEME = TFileMonster.Self.mMonster.FindData(mBossData.ID).EME;
		string[] aEffectNameAy = mEffectName[mBossEME];
		for (int i = 0; i < aEffectNameAy.Length; i++)
		{
			BundleInfoType bundle = new BundleInfoType(aEffectNameAy[i], 1);
			yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(bundle, Self.FinishEffectData));
			if (mEffectBundle == null)
			{
				continue;
			}
			GameObject effect = Extension.Build(mEffectBundle, aEffectNameAy[i], aEffectNameAy[i]);
			effect.SetActive(false);
			this.AddChild(effect);
			// The first two names go to the small list and the rest to the big list.
			if (i == 0 || i == 1)
			{
				mSmallEffect.Add(effect);
			}
			else
			{
				mBigEffect.Add(effect);
			}
		}
	}

	private IEnumerator FinishEffectData(Object[] iBundle)
	{
		mEffectBundle = iBundle;
		yield break;
	}

	/// <summary>
	/// Plays one of the big attack animations (indexes 2 to 4, since the upper bound of
	/// Random.Range is excluded). It then plays a random big effect at a fixed position and hits
	/// every player.
	/// </summary>
	public void PlayBigEffect()
	{
		SetBossAnimation(mBossAttackAnimation[Random.Range(2, 5)]);
		if (mBigEffect.Count != 0)
		{
			int index = Random.Range(0, mBigEffect.Count);
			mNowEffect = mBigEffect[index];
			mNowEffect.transform.position = new Vector3(0f, -22.38731f, 13.80476f);
			// Turning the effect off first restarts it if it is still showing from an earlier
			// play.
			if (mNowEffect.activeSelf)
			{
				mNowEffect.SetActive(false);
			}
			mNowEffect.SetActive(true);
			// These three effects keep their particle system under a different child path; the
			// others use the name plus "_View".
			if (mNowEffect.name.Equals("E00504"))
			{
				mEffectParticle = mNowEffect.GetComponent<ParticleSystem>("BIO1");
			}
			else if (mNowEffect.name.Equals("E00314"))
			{
				mEffectParticle = mNowEffect.GetComponent<ParticleSystem>("Rotate_Fix/E00321_View");
			}
			else if (mNowEffect.name.Equals("E00413"))
			{
				mEffectParticle = mNowEffect.GetComponent<ParticleSystem>("Rotate_Fix/E00413_View");
			}
			else
			{
				mEffectParticle = mNowEffect.GetComponent<ParticleSystem>(mNowEffect.name + "_View");
			}
			mEffectParticle.Play();
			MNpcManager.Self.AllPlayerHit();
		}
	}

	/// <summary>
	/// Plays Atk1 or Atk2 and a random small effect placed at a random player's position; unlike
	/// the big effect, no player is hit here.
	/// </summary>
	public void PlaySmallEffect()
	{
		SetBossAnimation(mBossAttackAnimation[Random.Range(0, 2)]);
		if (mSmallEffect.Count != 0)
		{
			int index = Random.Range(0, mSmallEffect.Count);
			mNowEffect = mSmallEffect[index];
			mNowEffect.transform.position = MNpcManager.Self.GetRandomPlayerPosition();
			if (mNowEffect.activeSelf)
			{
				mNowEffect.SetActive(false);
			}
			mNowEffect.SetActive(true);
			mEffectParticle = mNowEffect.GetComponent<ParticleSystem>(mNowEffect.name + "_View");
			mEffectParticle.Play();
		}
	}

	private void SetTitle()
	{
		int nameID = TFileMonster.Self.mMonster.FindData(mBossData.ID).NameID;
		// For example, a level 12 boss gets " LV12" after its name, all coloured black.
		mBossName.text = (TUITextManager.Self.GetUIText(nameID) + " LV" + mBossData.LV).ToHtmlColor("#000000");
	}

	/// <summary>
	/// Does nothing until Init has found the bar and its label.
	/// </summary>
	public void SetBossBloodBar()
	{
		if (mBossBloodBar != null && mBossBloodText != null)
		{
			mBossBloodBar.sliderValue = mBossData.Percent;
			mBossBloodText.text = (mBossData.Percent * 100f).ToString("f2") + "%";
		}
	}

	/// <summary>
	/// Shows one hit: it refreshes the bar, waits for the 0.28-second light trail from player to
	/// boss, then shows a cloned damage number at a random spot and removes it after 2 seconds. If
	/// the hit left HP at zero, it ends the phase and runs the death sequence.
	/// </summary>
	public IEnumerator SetBossBloodData()
	{
		SetBossBloodBar();
		if (mBloodSparkObj == null)
		{
			yield break;
		}
		yield return MGameSys.DoStartCoroutine(LightAttackBoss());
		GameObject bossBloodSpark = GBuild.BuildGameObject(mBloodSparkObj);
		bossBloodSpark.transform.parent = base.transform;
		// x is drawn from -440 to 10 and y from -115 to 0, both in this UI's local units.
		float x = Random.Range(-440f, 10f);
		float y = Random.Range(-115f, 0f);
		bossBloodSpark.transform.localPosition = new Vector3(x, y, 1f);
		bossBloodSpark.transform.localScale = Vector3.one;
		GameObject bloodNum = bossBloodSpark.FindChild("BloodNum").gameObject;
		bloodNum.FindChild("Light").gameObject.SetActive(mBossInjure >= 10000);
		bloodNum.GetComponent<UILabel>("Num").text = mBossInjure.ToString();
		bossBloodSpark.SetActive(true);
		// Half speed doubles how long the number's animation runs.
		bloodNum.animation["BloodNum"].speed = 0.5f;
		bloodNum.animation.Play();
		Object.Destroy(bossBloodSpark, 2f);
		if (!mBossDie)
		{
			yield break;
		}
		// Death sequence: the Die animation and a vibration, a 7-second wait, another vibration
		// and, outside Boss mode, a camera shake. Dust and fireworks follow only at quality level
		// 1.
		TGuildBossTime.BossStatus = TGuildBossTime.eBossStatus.End;
		if (MNpcManager.Self == null)
		{
			yield break;
		}
		MNpcManager.Self.mBossAvatar.StopAnim();
		MGameSys.DoStartCoroutine(MNpcManager.Self.mBossAvatar.PlayAnim(eSangoAnim.Die, 0, 0.2f));
		Handheld.Vibrate();
		yield return new WaitForSeconds(7f);
		Handheld.Vibrate();
		if (MMapChanSys.Self.mMode == ePuzzleMode.Boss)
		{
			yield break;
		}
		if (mShake != null)
		{
			mShake.Play(1, 1.8f, 2f, 0.5f);
		}
		if (QualitySettings.GetQualityLevel() != 1)
		{
			yield break;
		}
		if (mDustParticle != null)
		{
			mDustParticle.Play();
		}
		if (TGuildBossManager.Self == null)
		{
			yield break;
		}
		TGuildBossManager.Self.mFireWork.FindChild("FireWork").particleEmitter.maxEmission = 10f;
		TGuildBossManager.Self.mFireWork.SetActive(true);
		// After another 7 seconds the fireworks are turned off, unless by then the mode is Boss
		// and the memory level is 0.
		yield return new WaitForSeconds(7f);
		if (MMapChanSys.Self.mMode != ePuzzleMode.Boss || MGameSys.Self.mMemoryLevel != 0)
		{
			if (TGuildBossManager.Self != null && TGuildBossManager.Self.mFireWork != null && TGuildBossManager.Self.mFireWork.activeSelf)
			{
				TGuildBossManager.Self.mFireWork.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Flies a light of a random element, 1 to 5, from the player to the boss. Each position goes
	/// from 3D world to screen to 2D world at depth 0.2, and the boss end is raised by 0.8.
	/// </summary>
	private IEnumerator LightAttackBoss()
	{
		if (MNpcManager.Self != null && MNpcManager.Self.mBossAvatar != null)
		{
			Vector3 bossPos = MGameSys.Self.mCamera3D.WorldToScreenPoint(MNpcManager.Self.mBossAvatar.gameObject.transform.position);
			bossPos = MGameSys.Self.mCamera2D.ScreenToWorldPoint(new Vector3(bossPos.x, bossPos.y, 0.2f));
			bossPos += new Vector3(0f, 0.8f, 0f);
			Vector3 playerPos = MGameSys.Self.mCamera3D.WorldToScreenPoint(MNpcManager.Self.GetPlayerPos());
			playerPos = MGameSys.Self.mCamera2D.ScreenToWorldPoint(new Vector3(playerPos.x, playerPos.y, 0.2f));
			int elementNum = Random.Range(1, 6);
			GameObject atkLightObj = GBuild.BuildGameObject(mAttackLight);
			PuzzleAtkLight atkLight = atkLightObj.AddComponent<PuzzleAtkLight>();
			atkLight.mElement = (ePuzzleElement)elementNum;
			atkLightObj.name = "AtkLight" + elementNum;
			atkLightObj.transform.parent = base.transform;
			atkLightObj.transform.localScale = new Vector3(100f, 100f, 1f);
			Object.Destroy(atkLightObj, 1.2f);
			float atkTime = 0.28f;
			yield return MGameSys.DoStartCoroutine(atkLight.DoBezierMove(playerPos, bossPos, atkTime));
		}
	}

	/// <summary>
	/// Copies the static rank rows onto the labels. The percentage is 100 × damage / MHP, so 4500
	/// of 60000 shows 7.50%.
	/// </summary>
	public void SetRankData()
	{
		for (int i = 0; i < cInjureObjCount; i++)
		{
			mInjureRankText[i].text = mInjureRankData[i].Rank + ".";
			mInjureNameText[i].text = mInjureRankData[i].Name.ToHtmlColor("#66FF00");
			mInjureValueText[i].text = mInjureRankData[i].AtkValue.ToString().ToHtmlColor("#FF0000");
			mInjurePercentText[i].text = ((100f * mInjureRankData[i].AtkValue / mBossData.MHP).ToString("f2") + "%").ToHtmlColor("#00FFFF");
		}
		// When the player is outside the listed places, only the rank label changes; the name,
		// damage and percentage labels keep their earlier text.
		if (mNowRank == 0)
		{
			mNowRankText.text = ">50.";
			return;
		}
		mNowRankText.text = mNowRank + ".";
		mNowNameText.text = ((string)GManData.mPlayer.Name).ToHtmlColor("#66FF00");
		mNowValueText.text = mNowAtkValue.ToString().ToHtmlColor("#FF0000");
		mNowPercentText.text = ((100f * mNowAtkValue / mBossData.MHP).ToString("f2") + "%").ToHtmlColor("#00FFFF");
	}

	public void ShowRankData(bool iShow)
	{
		// Returns quietly if Init has not built the rows and buttons yet.
		if (mInjureRankObj == null || mNowRankObj == null || (mBillboardOn == null || mBillboardOff == null))
		{
			return;
		}
		this.FindChild("RankFrame").gameObject.SetActive(iShow);
		for (int i = 0; i < cInjureObjCount; i++)
		{
			mInjureRankObj[i].SetActive(iShow);
		}
		mNowRankObj.SetActive(iShow);
		// Exactly one of the two buttons is shown: BtnShow while the panel is open, whose click
		// hides the panel, and BtnHide while it is closed, whose click shows it.
		mBillboardOn.gameObject.SetActive(iShow);
		mBillboardOff.gameObject.SetActive(!iShow);
	}

	private void BillboardOn(GameObject iObj)
	{
		if (!mIsTeamSelect)
		{
			ShowRankData(true);
		}
	}

	private void BillboardOff(GameObject iObj)
	{
		if (!mIsTeamSelect)
		{
			ShowRankData(false);
		}
	}

	/// <summary>
	/// The waiting and running phases each show their own title with the given time. Any other
	/// phase, or a null time, shows a third title with 00:00:00.
	/// </summary>
	public void SetActivityTime(string iTime)
	{
		if (TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.Wait && iTime != null)
		{
			if (mActivityTitle != null && mActivityTime != null)
			{
				mActivityTitle.text = TUITextManager.Self.GetUIText(101172).ToHtmlColor("#000000");
				mActivityTime.text = iTime.ToHtmlColor("#000000");
			}
		}
		else if (TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.Start && iTime != null)
		{
			if (mActivityTitle != null && mActivityTime != null)
			{
				mActivityTitle.text = TUITextManager.Self.GetUIText(101173).ToHtmlColor("#000000");
				mActivityTime.text = iTime.ToHtmlColor("#000000");
			}
		}
		else if (mActivityTitle != null && mActivityTime != null)
		{
			mActivityTitle.text = TUITextManager.Self.GetUIText(101174).ToHtmlColor("#000000");
			mActivityTime.text = "00:00:00".ToHtmlColor("#000000");
		}
	}

	public void SetTimeText(float iTime)
	{
		if (mBossDie)
		{
			mBossCDTime.text = new DateTime(0L).ToString("HH:mm:ss");
		}
		else
		{
			// Seconds times 10^7 gives DateTime ticks; 75.5 seconds, for example, becomes
			// 755000000 ticks and shows 00:01:15.
			mBossCDTime.text = new DateTime((int)(iTime * 10000000f)).ToString("HH:mm:ss");
		}
	}

	/// <summary>
	/// The attack and start buttons are never shown together.
	/// </summary>
	public void SetButton(bool iIsStart)
	{
		mAttackBtn.SetActive(iIsStart);
		mStartBtn.SetActive(!iIsStart);
	}

	private void SetBossAnimation(eSangoAnim iAnimation)
	{
		// Skipped once the boss is dead, so the Die animation played in SetBossBloodData is not
		// replaced.
		if (!mBossDie && MNpcManager.Self != null)
		{
			MNpcManager.Self.mBossAvatar.StopAnim();
			MGameSys.DoStartCoroutine(MNpcManager.Self.mBossAvatar.PlayAnim(iAnimation));
		}
	}

	/// <summary>
	/// Size of the draw from mBossFightAnimation: 3 above 50% health (Provoke, Pride, Def), 4 above
	/// 20% (adds Dizzy), otherwise 5 (adds Weak). At 30% health, for example, it returns 4.
	/// </summary>
	private int GetBossAnimationNumber()
	{
		if (mBossData.Percent > 0.5f)
		{
			return 3;
		}
		if (mBossData.Percent > 0.2f)
		{
			return 4;
		}
		return 5;
	}

	public void Update()
	{
		// Once HP is zero, the phase is forced to End and nothing else runs this frame, including
		// effect cleanup.
		if (mBossDie)
		{
			if (TGuildBossTime.BossStatus != TGuildBossTime.eBossStatus.End)
			{
				TGuildBossTime.BossStatus = TGuildBossTime.eBossStatus.End;
			}
			return;
		}
		if (TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.Wait)
		{
			// While waiting, a random opening animation plays every 20 seconds.
			mBossAniTime += Time.deltaTime;
			if (mBossAniTime > 20f)
			{
				mBossAniTime = 0f;
				int openIndex = Random.Range(0, 4);
				SetBossAnimation(mBossOpenAnimation[openIndex]);
				if (openIndex == 0 && mShake != null)
				{
					mShake.Play(1, 1.8f, 2f, 0.5f);
				}
			}
		}
		if (TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.End || TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.Start)
		{
			// In End or Start the check runs every 6 seconds. The status holds one value at a
			// time, so the Wait branch and this branch never both add time in the same frame.
			mBossAniTime += Time.deltaTime;
			if (mBossAniTime > 6f)
			{
				mBossAniTime = 0f;
				// In the End phase with the boss alive, only Provoke is played.
				if (TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.End && !mBossDie)
				{
					SetBossAnimation(eSangoAnim.Provoke);
				}
				else if (TGuildBossTime.BossStatus == TGuildBossTime.eBossStatus.Start)
				{
					bool isAttacking = false;
					for (int i = 0; i < mBossAttackAnimation.Length; i++)
					{
						isAttacking = MNpcManager.Self.mBossAvatar.IsPlaying(mBossAttackAnimation[i]);
						if (isAttacking)
						{
							break;
						}
					}
					if (!isAttacking)
					{
						int fightIndex = Random.Range(0, GetBossAnimationNumber());
						SetBossAnimation(mBossFightAnimation[fightIndex]);
						// After Dizzy the timer restarts at 4, so the next pick comes 2 seconds
						// later instead of 6.
						if (fightIndex == 3)
						{
							mBossAniTime = 4f;
						}
					}
					else
					{
						// An attack that is still playing postpones the next check by 3 seconds
						// instead of being interrupted.
						mBossAniTime = 3f;
					}
				}
			}
		}
		// Turns the effect off once its particles stop and clears the slot, so the next play
		// starts from a hidden object.
		if (mNowEffect != null && mEffectParticle != null && !mEffectParticle.isPlaying)
		{
			mNowEffect.SetActive(false);
			mNowEffect = null;
		}
		// These two effects move to their target position every frame while active.
		if (mNowEffect != null && (mNowEffect.name.Equals("E00416") || mNowEffect.name.Equals("E00617")))
		{
			mNowEffect.transform.position = MNpcManager.Self.GetEffectTargetPosition();
		}
	}
}

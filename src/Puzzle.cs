using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The battle scene, made by MMapChanSys.ToGame for the stage and monster waves of GMsgWar.mData. The board play
/// is not part of the project: the server resolves each wave (GMsgWar.Send_WarFight_Msg) and the scene plays
/// what the first commit holds around it, in turn: the stage's movie (TMovie), its story (MPlotPlayer), the PVP
/// VS intro, then per wave the round banner (MBattleStage), the boss cut-in (MBossAnimation) before the boss's
/// wave, the wave's combo (TotalCombo), and when the team falls the revive prompt (GMsgStore.Send_Revive_Msg, whose
/// reply calls StoreRevive); then the battle end (GMsgWar.Send_WarEnd_Msg), the clear or game-over banner and the
/// way back to the lobby. It also counts the soldier and equipment stats that fight power is made of.
/// </summary>
public class Puzzle : MonoBehaviour
{
	public static Puzzle Self;

	// Stat added per bonus point (HpBonus, AtkBonus, RhpBonus) for HP, attack and heal, as GManData.cs counts them.
	private static readonly int[] cBonusPerPointAy = { 10, 5, 3 };
	// Bit of a soldier's Mark that makes it a flash card (stats times PuzzleConst.FlashCardTimes).
	private const int cFlashCardBit = 1;
	// Seconds the round banner stays up.
	private const float cBannerTime = 1.5f;
	// The revive prompt's text and its buttons (revive, give up); the full revive (GMsgStore.Send_Revive_Msg kind).
	private const int cReviveTextID = 200594, cReviveBtnTextID = 10191, cGiveUpBtnTextID = 100002;
	private const byte cReviveFull = 1;

	/// <summary>
	/// The stage and its monster waves, as the stage entry gave them.
	/// </summary>
	public TMissonResultType mData;

	/// <summary>
	/// The team's slots in the battle (0-4 the team, 5 the friend helper), built by the battle.
	/// </summary>
	public MPetBtn[] mPetBtn = new MPetBtn[6];

	// The battle's 2D root (under the anchor), the language atlas of its words, the game-over words' materials and
	// the 3D camera the story's soldiers face.
	public GameObject mUI;
	public UIAtlas mFontAtlas;
	public Material mGameOver_1, mGameOver_2;
	public Camera m3DCamera;
	public TotalCombo mCombo;
	// The battle room's fog (TFileRoomFogInfo), set on the scene's RenderSettings.
	public TRoomFogSetting mFog;
	// Whether the battle was won, once it ended.
	public bool mIsWin;

	private bool mIsDead;
	private bool mReviveAnswered, mIsReviving, mIsAsking;

	void Awake()
	{
		Self = this;
		mData = GMsgWar.mData;
	}

	/// <summary>
	/// The language folder of the battle's word art: HK uses TW's, MA SC's, any other language TW's.
	/// </summary>
	public static string LanguagePath()
	{
		switch (CSystem.cLanguage)
		{
		case "SC": case "MA": return "Puzzle/Language/SC";
		case "TAI": return "Puzzle/Language/TAI";
		case "EN": return "Puzzle/Language/EN";
		case "KR": return "Puzzle/Language/KR";
		case "ID": return "Puzzle/Language/ID";
		default: return "Puzzle/Language/TW";
		}
	}

	private void BuildUI()
	{
		mUI = new GameObject("PuzzleUI");
		MGameSys.Self.Anchor2D.AddChild(mUI);
		mFontAtlas = (Resources.Load(LanguagePath() + "/GameUiLanguage", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
		mGameOver_1 = new Material(Shader.Find("Particles/Additive")) { name = "GameOver_1" };
		mGameOver_2 = new Material(Shader.Find("Particles/Additive")) { name = "GameOver_2" };
		m3DCamera = MGameSys.Self.mCamera3D;
		mCombo = gameObject.AddComponent<TotalCombo>();
		mFog = TFileRoomFogInfo.Self.GetRoomFogSetting(TFileWar.Self.FindWar(TFileWar.sNowWarID).Back);
		RenderSettings.fog = mFog.isFog;
		RenderSettings.fogDensity = mFog.fogDensity;
		RenderSettings.fogColor = mFog.fogColor;
	}

	/// <summary>
	/// The battle, from the stage's movie and story to the way back to the lobby.
	/// </summary>
	IEnumerator Start()
	{
		BuildUI();
		int aWarID = mData.ID;
		TMovieData aMovie = TMovie.Self.mMovieData.FindData(aWarID);
		yield return StartCoroutine(PlayMovie(aMovie.Before, aMovie.BeforeSound));
		yield return StartCoroutine(MPlotPlayer.Init());
		yield return StartCoroutine(MPlotPlayer.Play());
		yield return StartCoroutine(MPlotPlayer.Free());
		MGameSys.Self.LoadingIsOpen(false);
		if (GManData.mPVPKind != 0)
		{
			yield return StartCoroutine(MPVPVSAnim.Init());
			yield return StartCoroutine(MPVPVSAnim.Self.Play(GMsgWar.mLeftName, GMsgWar.mRightName));
			yield return StartCoroutine(MPVPVSAnim.Free());
		}

		int aWaveNum = 0;
		while (aWaveNum < mData.DataAy.Length && mData.DataAy[aWaveNum].MK != 0) aWaveNum++;
		ushort aBoss = TFileWar.Self.FindWar(aWarID).Boss;
		yield return StartCoroutine(MBattleStage.Init());
		mIsWin = true;
		for (int i = 0; i < aWaveNum && mIsWin; i++)
		{
			MBattleStage.Self.Play(i + 1, aWaveNum);
			yield return new WaitForSeconds(cBannerTime);
			MBattleStage.Self.Stop();
			int aMonster = mData.DataAy[i].DataAy[0].ID;
			if (aBoss != 0 && aMonster == aBoss)
			{
				yield return StartCoroutine(MBossAnimation.Init(aBoss, TFileMonster.Self.mMonster.FindData(aBoss).SEM));
				yield return StartCoroutine(MBossAnimation.Free());
			}
			mIsDead = true;
			while (mIsDead)
			{
				GMsgWar.mWaveResult = 0;
				GMsgWar.Send_WarFight_Msg(aWarID, (byte)i, MWarConfirmUI.GetPvETeamFightPower(GManData.mPlayer.FightTeamIDX));
				while (GMsgWar.mWaveResult == 0) yield return null;
				if (GMsgWar.mWaveResult == GMsgWar.cWaveWon)
				{
					mIsDead = false;
					mCombo.SetComboNum(GMsgWar.mWaveCombo);
					yield return StartCoroutine(mCombo.SetComboHint(GMsgWar.mWaveCombo));
					break;
				}
				// Revived, the team fights the wave again; else the battle is lost. A PVP fight's fall is the server's
				// result: no revive.
				if (GManData.mPVPKind == 0)
					yield return StartCoroutine(AskRevive());
				mIsWin = !mIsDead;
				if (!mIsWin)
					break;
			}
		}
		yield return StartCoroutine(MBattleStage.Free());

		GMsgWar.mWarEnded = false;
		GMsgWar.Send_WarEnd_Msg(aWarID, mIsWin);
		while (!GMsgWar.mWarEnded) yield return null;
		if (mIsWin)
		{
			yield return StartCoroutine(MClearMission.Init());
			yield return StartCoroutine(MClearMission.Free());
			yield return StartCoroutine(PlayMovie(aMovie.After, aMovie.AfterSound));
		}
		else
		{
			yield return StartCoroutine(MGameOverAnim.Init());
			yield return StartCoroutine(MGameOverAnim.Free());
		}
		yield return MGameSys.DoStartCoroutine(MMapChanSys.Self.ToLobby());
	}

	/// <summary>
	/// The revive prompt of a fallen team: reviving pays for it (GMsgStore.Send_Revive_Msg, whose reply calls
	/// StoreRevive, or shows why not); giving up leaves the team down.
	/// </summary>
	private IEnumerator AskRevive()
	{
		mReviveAnswered = false;
		mIsAsking = true;
		MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.TwoBtn, TUITextManager.Self.GetUIText(cReviveBtnTextID),
			TUITextManager.Self.GetUIText(cGiveUpBtnTextID), string.Empty, TUITextManager.Self.GetUIText(cReviveTextID),
			new TOnEvent(Revive), new TOnEvent(GiveUp), true, true, true));
		while (!mReviveAnswered) yield return null;
		mIsAsking = false;
		// The revive's reply stands the team up, or shows why it cannot; that box is closed before the battle goes on.
		while (mIsReviving && mIsDead && !MInfoBox.Self.gameObject.activeSelf) yield return null;
		while (MInfoBox.Self.gameObject.activeSelf) yield return null;
	}

	private void Revive()
	{
		GMsgStore.Send_Revive_Msg(cReviveFull);
		mIsReviving = mReviveAnswered = true;
	}

	private void GiveUp()
	{
		mIsReviving = false;
		mReviveAnswered = true;
	}

	/// <summary>
	/// Plays the war movie iName (none when empty) on TMovie's player, with its sound when iSound.
	/// </summary>
	private IEnumerator PlayMovie(string iName, bool iSound)
	{
		if (string.IsNullOrEmpty(iName))
			yield break;
		MMoviePlayer aPlayer = TMovie.Self.mPlayer;
		aPlayer.mMovieName = iName;
		aPlayer.mNeedPlay = true;
		aPlayer.mNeedSound = iSound;
		aPlayer.mIsFinished = false;
		aPlayer.gameObject.SetActive(true);
		yield return StartCoroutine(aPlayer.InitBefore());
		aPlayer.InitMovie();
		yield return StartCoroutine(aPlayer.InitAfter());
		aPlayer.OnStartPlaying();
		yield return StartCoroutine(aPlayer.Play());
		yield return StartCoroutine(aPlayer.Free());
		MMoviePlayer.mPlayed = true;
		aPlayer.mNeedPlay = false;
		aPlayer.gameObject.SetActive(false);
	}

	/// <summary>
	/// The scene goes: so do its overlays and its 2D root.
	/// </summary>
	void OnDestroy()
	{
		if (Self == this) Self = null;
		MGameSys.DoStartCoroutine(MBattleStage.Free());
		MGameSys.DoStartCoroutine(MBossAnimation.Free());
		MGameSys.DoStartCoroutine(MPVPVSAnim.Free());
		MGameSys.DoStartCoroutine(MPlotPlayer.Free());
		MGameSys.DoStartCoroutine(MClearMission.Free());
		MGameSys.DoStartCoroutine(MGameOverAnim.Free());
		if (mUI != null) Destroy(mUI);
		// A revive prompt still up goes with the battle.
		if (mIsAsking) MInfoBox.Self.gameObject.SetActive(false);
	}

	/// <summary>
	/// The revive was paid: the team stands up again and the battle goes on.
	/// </summary>
	public void StoreRevive()
	{
		mIsDead = false;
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
		if (iEquip.PKind > 0 && iEquip.PKind <= iRefine.TotalBonus.Length)
			aValue += iRefine.TotalBonus[iEquip.PKind - 1];
		if (GMark.Is(iItem.Mark, (int)EitemMark.Lock))
			aValue = Mathf.FloorToInt(aValue * PuzzleConst.FlashCardTimes + 0.5f);
		return aValue;
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage list of the battle kind picked in the battle-kind menu (mNowState): the main story (TFileWar rows of
/// kind WK_Normal), the special stages (kind WK_Event), the hero stages (TFileYYWar) or the elite stages (TFileWar
/// rows 20000-29999), one entry a stage with its area and stage names, in table order; the main story up to the
/// player's next stage (NFID). A stage picked becomes TFileWar.sNowWarID, the lobby's fight a stage (PvE), and the
/// friend-help screen follows. PrizeBtn opens the war prize boxes. The back button returns to the menu.
/// </summary>
public class MMainWarUI : MBaseUI
{
	// Texts: the title of each list (the menu's words), in eWarState order; the prize button's word.
	private static readonly int[] cTitleTextIDAy = { 201099, 201100, 201101, 201102 };
	private const int cPrizeTextID = 10265;
	// Entries are this far apart.
	private const float cRowGap = 100f;

	public eWarState mNowState;

	private GameObject mStage;
	private readonly List<GameObject> mStageList = new List<GameObject>();

	/// <summary>
	/// Lists the stages of mNowState; the menu calls it again after setting the state.
	/// </summary>
	public void Init()
	{
		if (mStage == null)
		{
			mStage = SetBtn("Frame/Stage", "StageEvent").gameObject;
			mStage.AddComponent<MItem>();
			mStage.SetActive(false);
			SetBtn("PrizeBtn", "PrizeBtnEvent");
			GetComponent<TextMesh>("PrizeBtn/Word").text = TUITextManager.Self.GetUIText(cPrizeTextID);
		}

		foreach (GameObject aRow in mStageList)
			Destroy(aRow);
		mStageList.Clear();
		TFileWarKind[] aKindAy = mNowState == eWarState.YY ? TFileYYWar.Self.mWarIDAy : TFileWar.Self.mWarIDAy;
		foreach (TFileWarKind aKind in aKindAy)
			foreach (TFileMainWarDataC aMainWar in aKind.War)
				foreach (int aID in aMainWar.SecondWarAy)
					if (IsListed(aID))
						AddStage(aID);
	}

	private bool IsListed(int iID)
	{
		if (mNowState == eWarState.YY)
			return true;
		if (mNowState == eWarState.EliteNormal)
			return iID >= 20000 && iID < 30000;
		int aKind = mNowState == eWarState.Normal ? (int)E_WarKindID.WK_Normal : (int)E_WarKindID.WK_Event;
		return iID < 20000 && TFileWar.Self.FindWar(iID).WKD == aKind
			&& (aKind != (int)E_WarKindID.WK_Normal || iID <= GManData.mPlayer.NFID);
	}

	// A clone of the entry template, a row below the last, for stage iID.
	private void AddStage(int iID)
	{
		GameObject aRow = GBuild.BuildGameObject(mStage);
		aRow.name = mStage.name + mStageList.Count;
		mStage.transform.parent.gameObject.AddChild(aRow);
		aRow.LocalPostion(mStage.transform.localPosition + new Vector3(0f, -cRowGap * mStageList.Count, 0f));
		aRow.GetComponent<MItem>().mIdx = mStageList.Count;
		aRow.GetComponent<MItem>().mID = iID;
		string aName;
		if (mNowState == eWarState.YY)
		{
			TFileYYWarDataC aData = TFileYYWar.Self.FindWar(iID);
			aName = TUITextManager.Self.GetUIText(aData.MNAID) + " " + TUITextManager.Self.GetUIText(aData.SNAID);
		}
		else
		{
			TFileWarDataC aData = TFileWar.Self.FindWar(iID);
			aName = TUITextManager.Self.GetUIText(aData.MWNID) + " " + TUITextManager.Self.GetUIText(aData.SWNID);
		}
		aRow.GetComponent<TextMesh>("Word").text = aName;
		aRow.SetActive(true);
		mStageList.Add(aRow);
	}

	public override void ShowFinish()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("MainWarToWarKind", gameObject, TUITextManager.Self.GetUIText(cTitleTextIDAy[(int)mNowState]));
	}

	private void MainWarToWarKind()
	{
		UnShow();
		TWarKindManager.Self.mUI.gameObject.SetActive(true);
		TMainUIManger.Self.mUI.RetrunBack(TWarKindManager.Self.mUI.gameObject, "ToWarKind");
	}

	/// <summary>
	/// The stage picked goes on to the friend-help screen (hero stages with their own helpers, HMT; the others
	/// with friends and strangers), when it is loaded, as the boss war's detail panel does.
	/// </summary>
	private void StageEvent(GameObject iObj)
	{
		TFileWar.sNowWarID = iObj.GetComponent<MItem>().mID;
		MMapChanSys.Self.mMode = ePuzzleMode.PvE;
		if (TFriendHelpManager.Self == null)
			return;

		TFriendHelpManager.Self.mUI.gameObject.SetActive(true);
		if (mNowState == eWarState.YY)
		{
			TFileYYWarDataC aData = TFileYYWar.Self.FindWar(TFileWar.sNowWarID);
			TFriendHelpManager.Self.mUI.SetYYHelp(aData.HMT, aData.RLM);
		}
		else
			TFriendHelpManager.Self.mUI.SetFriendHelp();
		UnShow();
		TMainUIManger.Self.mUI.RetrunBack(TFriendHelpManager.Self.mUI.gameObject, "SecondWarToFriendHelp");
	}

	private void PrizeBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenPrize());
	}

	private IEnumerator OpenPrize()
	{
		yield return MGameSys.DoStartCoroutine(TWarPrizeDetailManager.Init());
		UnShow();
		TWarPrizeDetailManager.Self.mUI.Show();
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boss-war screen: the boss-war kinds (the TFileWar.mWarIDAy kinds of stages 50000-59999), the cities of the
/// kind shown (their War entries, named by MWNID) and the districts of the city picked (its stages, named by
/// SWNID). A district picked opens the stage detail panel (TCityManager) over the screen. Opened from the
/// battle-kind menu (ToLubuWar); its back button returns there.
/// </summary>
public class MLubuWarUI : MBaseUI
{
	// Text: the screen's title (the menu's word for the boss war).
	private const int cTitleTextID = 201098;
	// Entries of a list are this far apart.
	private const float cRowGap = 100f;

	// The kind shown (its index in TFileWar.mWarIDAy), the city picked in it and the district picked in the city:
	// the stage is TFileWar.Self.mWarIDAy[WarKind].War[SelectCity].SecondWarAy[District].
	public int WarKind;
	public int SelectCity;
	public int District;
	// The district picked, counted from 1; 0 before one is picked.
	public int StageIndex;

	private GameObject mKind, mCity, mDistrict;
	private readonly List<GameObject> mKindList = new List<GameObject>();
	private readonly List<GameObject> mCityList = new List<GameObject>();
	private readonly List<GameObject> mDistrictList = new List<GameObject>();

	public void Init()
	{
		mKind = Template("KindFrame/Kind", "KindEvent");
		mCity = Template("CityFrame/City", "CityEvent");
		mDistrict = Template("DistrictFrame/District", "DistrictEvent");

		List<int> aKindList = new List<int>();
		for (int i = 0; i < TFileWar.Self.mWarIDAy.Length; i++)
		{
			int aID = TFileWar.Self.mWarIDAy[i].War[0].SecondWarAy[0];
			if (aID >= 50000 && aID < 60000)
				aKindList.Add(i);
		}
		Fill(mKind, mKindList, aKindList.Count);
		for (int i = 0; i < aKindList.Count; i++)
		{
			mKindList[i].GetComponent<MItem>().mID = aKindList[i];
			mKindList[i].GetComponent<TextMesh>("Word").text = (i + 1).ToString();
		}
		if (aKindList.Count > 0)
			ShowKind(aKindList[0]);
	}

	/// <summary>
	/// From the battle-kind menu.
	/// </summary>
	public void ToLubuWar()
	{
		Show();
		FreindHelpToLubuWar();
	}

	/// <summary>
	/// Back from the friend-help screen, which showed this screen and the detail panel again.
	/// </summary>
	public void FreindHelpToLubuWar()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("LubuWarToWarKind", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	private void LubuWarToWarKind()
	{
		UnShow();
		TCityManager.Self.mUI.UnShow();
		TWarKindManager.Self.mUI.gameObject.SetActive(true);
		TMainUIManger.Self.mUI.RetrunBack(TWarKindManager.Self.mUI.gameObject, "ToWarKind");
	}

	// Lists the cities of kind iKind; no district list until a city is picked.
	private void ShowKind(int iKind)
	{
		WarKind = iKind;
		TFileMainWarDataC[] aCityAy = TFileWar.Self.mWarIDAy[iKind].War;
		Fill(mCity, mCityList, aCityAy.Length);
		for (int i = 0; i < aCityAy.Length; i++)
			mCityList[i].GetComponent<TextMesh>("Word").text = TUITextManager.Self.GetUIText(TFileWar.Self.FindWar(aCityAy[i].SecondWarAy[0]).MWNID);
		Fill(mDistrict, mDistrictList, 0);
	}

	private void KindEvent(GameObject iObj)
	{
		TCityManager.Self.mUI.UnShow();
		ShowKind(iObj.GetComponent<MItem>().mID);
	}

	private void CityEvent(GameObject iObj)
	{
		TCityManager.Self.mUI.UnShow();
		SelectCity = iObj.GetComponent<MItem>().mIdx;
		int[] aStageAy = TFileWar.Self.mWarIDAy[WarKind].War[SelectCity].SecondWarAy;
		Fill(mDistrict, mDistrictList, aStageAy.Length);
		for (int i = 0; i < aStageAy.Length; i++)
			mDistrictList[i].GetComponent<TextMesh>("Word").text = TUITextManager.Self.GetUIText(TFileWar.Self.FindWar(aStageAy[i]).SWNID);
	}

	private void DistrictEvent(GameObject iObj)
	{
		District = iObj.GetComponent<MItem>().mIdx;
		StageIndex = District + 1;
		TCityManager.Self.mUI.Show();
		TCityManager.Self.mUI.SetContent();
	}

	// The list entry at iPath: a hidden button sending iFunc, cloned once an entry.
	private GameObject Template(string iPath, string iFunc)
	{
		GameObject aObj = SetBtn(iPath, iFunc).gameObject;
		aObj.AddComponent<MItem>();
		aObj.SetActive(false);
		return aObj;
	}

	// Puts iCount clones of iTemplate, a row apart, in place of the entries in ioList; each knows its place (mIdx).
	private static void Fill(GameObject iTemplate, List<GameObject> ioList, int iCount)
	{
		foreach (GameObject aRow in ioList)
			Destroy(aRow);
		ioList.Clear();
		for (int i = 0; i < iCount; i++)
		{
			GameObject aRow = GBuild.BuildGameObject(iTemplate);
			aRow.name = iTemplate.name + i;
			iTemplate.transform.parent.gameObject.AddChild(aRow);
			aRow.LocalPostion(iTemplate.transform.localPosition + new Vector3(0f, -cRowGap * i, 0f));
			aRow.GetComponent<MItem>().mIdx = i;
			aRow.SetActive(true);
			ioList.Add(aRow);
		}
	}
}

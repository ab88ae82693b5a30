using UnityEngine;

/// <summary>
/// The soldier list. Its box counter shows the soldiers held against the slots owned; opened to fill a team
/// slot, it shows the cost a soldier picked may have (mCos). Opened from the soldier menu, its back button
/// returns there.
/// </summary>
public class MSoldierListUI : MBaseUI
{
	// Texts: "Cost", the list's title.
	private const int cCosTextID = 200223, cTitleTextID = 10185;

	public int mCos;

	private TextMesh mBoxNum;
	private TextMesh mCosNum;

	public void Init()
	{
		mBoxNum = GetComponent<TextMesh>("BoxNum");
		mCosNum = GetComponent<TextMesh>("CosNum");
		UpdateBoxNum();
	}

	/// <summary>
	/// Sets the highest cost a soldier picked now may have: the team's cost room plus the cost of the soldier
	/// it replaces.
	/// </summary>
	public void SetCos(int iCos)
	{
		mCos = iCos;
		mCosNum.text = TUITextManager.Self.GetUIText(cCosTextID) + ":" + iCos;
	}

	/// <summary>
	/// Redraws the box counter, e.g. after more slots were bought.
	/// </summary>
	public void UpdateBoxNum()
	{
		mBoxNum.text = GManData.mNowItemNum + "/" + GManData.mMaxItemNum;
	}

	public void SoldierMenuToSoldierList()
	{
		Show();
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("SoldierListToSoldierMenu", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	private void SoldierListToSoldierMenu()
	{
		UnShow();
		TSoldierMenuManager.Self.mObj.SetActive(true);
		TMainUIManger.Self.mUI.RetrunBack(TSoldierMenuManager.Self.mObj, "SoldierListToSoldierMenu");
	}
}

using UnityEngine;

/// <summary>
/// The soldier list. Its box counter shows the soldiers held against the slots owned.
/// </summary>
public class MSoldierListUI : MBaseUI
{
	private TextMesh mBoxNum;

	public void Init()
	{
		mBoxNum = GetComponent<TextMesh>("BoxNum");
		UpdateBoxNum();
	}

	/// <summary>
	/// Redraws the box counter, e.g. after more slots were bought.
	/// </summary>
	public void UpdateBoxNum()
	{
		mBoxNum.text = GManData.mNowItemNum + "/" + GManData.mMaxItemNum;
	}
}

using UnityEngine;

/// <summary>
/// The energy item screen: one line per energy item kind of the player record (UGEAy, kinds from 1), Item1,
/// Item2, ..., each showing the count held (Num); a tap on a line asks the server for one more of that kind. The back
/// button returns to the lobby.
/// </summary>
public class MSTAInfoUI : MBaseUI
{
	private const int cTitleTextID = 10183;

	public void Init()
	{
		SetAllNum();
		for (int i = 1; GManData.mPlayer.UGEAy != null && i <= GManData.mPlayer.UGEAy.Length; i++)
		{
			UIButtonMessage aBtn = this.AddComponent<UIButtonMessage>("Item" + i);
			aBtn.target = gameObject;
			aBtn.functionName = "ItemEvent";
		}
	}

	private void ItemEvent(GameObject iObj)
	{
		GMsgStore.Send_AddSTA_Msg(byte.Parse(iObj.name.Substring("Item".Length)));
	}

	public override void ShowFinish()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("STAInfoToMain", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
		SetAllNum();
	}

	private void SetAllNum()
	{
		if (GManData.mPlayer.UGEAy == null)
			return;
		for (int i = 1; i <= GManData.mPlayer.UGEAy.Length; i++)
			SetNum(i);
	}

	/// <summary>
	/// The server gave one energy item of kind iKind (GMsgStore.Rec_AddSTA_Msg): it is added and its count
	/// redrawn.
	/// </summary>
	public void AddUGECount(byte iKind)
	{
		GManData.AddEngeryItem(iKind, 1);
		if (GManData.mPlayer.UGEAy != null && iKind >= 1 && iKind <= GManData.mPlayer.UGEAy.Length)
			SetNum(iKind);
	}

	private void SetNum(int iKind)
	{
		GetComponent<TextMesh>("Item" + iKind + "/Num").text = GManData.mPlayer.UGEAy[iKind - 1].ToString();
	}

	private void STAInfoToMain()
	{
		UnShow();
		TMainUIManger.Self.mUI.RetrunBack(TMainUIManger.Self.mUI.gameObject, "ToGame");
	}
}

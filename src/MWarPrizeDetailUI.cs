using UnityEngine;

/// <summary>
/// The war prize boxes: Box1 and Box2, each full while its bit (id - 1) of PushMapTBoxMark is set. Tapping a full
/// box claims its prize (GMsgStore.Send_GetPrizeBox_Msg; the popup shows it); tapping an emptied one offers to
/// fill it again for cResetBoxDiamond diamonds (store kinds 7 and 8 for boxes 1 and 2).
/// </summary>
public class MWarPrizeDetailUI : MBaseUI
{
	private const int cBoxNum = 2;
	// Diamonds to fill a box again (the server charges the same).
	private const int cResetBoxDiamond = 10;
	// Store kind of box 1's refill; box 2's is the next.
	private const byte cResetKind = 7;
	private const string cFullPic = "PrizeBox_1", cEmptyPic = "PrizeBox_0";

	public void Init()
	{
		for (byte i = 1; i <= cBoxNum; i++)
		{
			SetBtn("Box" + i, "BoxBtnEvent").AddComponent<MItem>().mID = i;
			SetBoxPic(i);
		}
	}

	public override void ShowFinish()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("WarPrizeDetailToMain", gameObject, TUITextManager.Self.GetUIText(10265));
	}

	private static bool IsFull(int iID)
	{
		return GManData.mPlayer.PushMapTBoxMark != null && GMark.Is(GManData.mPlayer.PushMapTBoxMark, iID - 1);
	}

	/// <summary>
	/// Shows box iID full or emptied.
	/// </summary>
	public void SetBoxPic(byte iID)
	{
		GetComponent<UISprite>("Box" + iID + "/Pic").spriteName = IsFull(iID) ? cFullPic : cEmptyPic;
	}

	/// <summary>
	/// The store filled a box again (store kind iKind: 7 box 1, 8 box 2).
	/// </summary>
	public void Rcv_ResetBox(byte iKind)
	{
		byte aID = (byte)(iKind - cResetKind + 1);
		if (GManData.mPlayer.PushMapTBoxMark == null)
			GManData.mPlayer.PushMapTBoxMark = new byte[1];
		GMark.Is(ref GManData.mPlayer.PushMapTBoxMark, aID - 1, true);
		SetBoxPic(aID);
	}

	private void BoxBtnEvent(GameObject iObj)
	{
		byte aID = (byte)iObj.GetComponent<MItem>().mID;
		if (IsFull(aID))
		{
			GMsgStore.Send_GetPrizeBox_Msg(aID);
			return;
		}
		MInfoBox.Self.ShowBox(string.Empty, string.Format(TUITextManager.Self.GetUIText(200077), cResetBoxDiamond), TUITextManager.Self.GetUIText(100001),
			() => GMsgStore.Send_StoreBuy_Msg((byte)(cResetKind + aID - 1), cResetBoxDiamond));
	}

	private void WarPrizeDetailToMain()
	{
		UnShow();
		TMainUIManger.Self.mUI.RetrunBack(TMainUIManger.Self.mUI.gameObject, "ToGame");
	}
}

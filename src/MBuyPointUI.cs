using System;
using UnityEngine;

/// <summary>
/// The prepaid card-point screen: the kind of card (DragonBtn, MyCardBtn), the points of that kind's cards and the
/// diamonds each gives (Card1, Card2, ..., from TDragonCardManager or TMyCardManager), the card's number and password
/// (CardID, CardPass) and OkBtn, which sends them with the kind to the server (GMsgStore.Send_BuyPoint_Msg). The back
/// button returns to the jewel store, or to the store hub when it opened the screen (StoreToBuyPoint).
/// </summary>
public class MBuyPointUI : MBaseUI
{
	private const int cTitleTextID = 10182;

	private UIInput mCardID, mCardPass;
	private PointKind mKind = PointKind.MyCard;

	public void Init()
	{
		mCardID = GetComponent<UIInput>("CardID");
		mCardPass = GetComponent<UIInput>("CardPass");
		SetBtn("OkBtn", "OkBtnEvent");
		SetBtn("DragonBtn", "DragonBtnEvent");
		SetBtn("MyCardBtn", "MyCardBtnEvent");
	}

	public override void ShowFinish()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("BuyPointToJewelStore", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
		ShowCards();
	}

	/// <summary>
	/// Opened from the store hub: the back button returns there.
	/// </summary>
	public void StoreToBuyPoint()
	{
		Show();
		TMainUIManger.Self.BackBtn("BuyPointToStore", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	private void DragonBtnEvent()
	{
		mKind = PointKind.Dragon;
		ShowCards();
	}

	private void MyCardBtnEvent()
	{
		mKind = PointKind.MyCard;
		ShowCards();
	}

	// A row for each card of the kind chosen; the rows past its table are blank.
	private void ShowCards()
	{
		int aRows = Math.Max(TDragonCardManager.Self.GetDataLength(), TMyCardManager.Self.GetDataLength());
		for (int i = 1; i <= aRows; i++)
		{
			bool aDragon = mKind == PointKind.Dragon;
			int aPoint = aDragon ? TDragonCardManager.Self.GetCardPoint(i) : TMyCardManager.Self.GetCardPoint(i);
			int aJewel = aDragon ? TDragonCardManager.Self.GetJewelCount(i) : TMyCardManager.Self.GetJewelCount(i);
			GetComponent<TextMesh>("Card" + i).text = aPoint == 0 ? string.Empty : aPoint + " → " + aJewel + TUITextManager.Self.GetUIText(200208);
		}
	}

	private void OkBtnEvent()
	{
		GMsgStore.Send_BuyPoint_Msg(mCardID.text, mCardPass.text, (ushort)mKind);
	}

	private void BuyPointToJewelStore()
	{
		UnShow();
		TJewelStoreManager.Self.mUI.StoreToJewelStore();
	}

	private void BuyPointToStore()
	{
		UnShow();
		TStoreManager.Self.mUI.gameObject.SetActive(true);
		TMainUIManger.Self.mUI.RetrunBack(TStoreManager.Self.mUI.gameObject, "ToStore");
	}
}

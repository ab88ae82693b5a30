using UnityEngine;

/// <summary>
/// The prepaid card-point screen: the MyCard cards' points and the diamonds each gives (Card1, Card2, ..., from
/// TMyCardManager), the card's number and password (CardID, CardPass) and OkBtn, which sends them to the server
/// (GMsgStore.Send_BuyPoint_Msg). The back button returns to the jewel store.
/// </summary>
public class MBuyPointUI : MBaseUI
{
	private const int cTitleTextID = 10182;

	private UIInput mCardID, mCardPass;

	public void Init()
	{
		mCardID = GetComponent<UIInput>("CardID");
		mCardPass = GetComponent<UIInput>("CardPass");
		SetBtn("OkBtn", "OkBtnEvent");
	}

	public override void ShowFinish()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("BuyPointToJewelStore", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
		if (TMyCardManager.Self == null)
			return;
		for (int i = 1; i <= TMyCardManager.Self.GetDataLength(); i++)
			GetComponent<TextMesh>("Card" + i).text = TMyCardManager.Self.GetCardPoint(i) + " → " +
				TMyCardManager.Self.GetJewelCount(i) + TUITextManager.Self.GetUIText(200208);
	}

	private void OkBtnEvent()
	{
		GMsgStore.Send_BuyPoint_Msg(mCardID.text, mCardPass.text, (ushort)PointKind.MyCard);
	}

	private void BuyPointToJewelStore()
	{
		UnShow();
		TJewelStoreManager.Self.mUI.StoreToJewelStore();
	}
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The store hub: JewelStoreBtn opens the jewel store (diamond packs), SecretStoreBtn the secret store, MyCardBtn and
/// TaobaoBtn the price lists paid through MyCard and Alipay (TMyCardBuyManager), BuyPointBtn the prepaid card-point
/// screen; all come back through ToStore. The back button returns to the lobby. In a Google build the jewel store's
/// packs come from Google Play: billing is started once, and the store is built when its SKU query answers.
/// </summary>
public class MStoreUI : MBaseUI
{
	private const int cTitleTextID = 10177;
	// The app's Google Play licence key (redacted).
	private const string cGooglePublicKey = "YOUR_GOOGLE_PUBLIC_KEY";
	// Google billing is started and its events wired (TStoreKitManager.Init) once.
	private static bool sIABInit;

	public void Init()
	{
		SetBtn("JewelStoreBtn", "JewelStoreBtnEvent");
		SetBtn("SecretStoreBtn", "SecretStoreBtnEvent");
		SetBtn("MyCardBtn", "MyCardBtnEvent");
		SetBtn("TaobaoBtn", "TaobaoBtnEvent");
		SetBtn("BuyPointBtn", "BuyPointBtnEvent");
	}

	public override void ShowFinish()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("StoreToMain", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	/// <summary>
	/// Back from the screens opened here (MMainUI.RetrunBack sends it).
	/// </summary>
	public void ToStore()
	{
		Show();
	}

	private void StoreToMain()
	{
		UnShow();
		TMainUIManger.Self.mUI.RetrunBack(TMainUIManger.Self.mUI.gameObject, "ToGame");
	}

	private void JewelStoreBtnEvent()
	{
		MGameSys.DoStartCoroutine(StoreToJewelStore());
	}

	private IEnumerator StoreToJewelStore()
	{
		yield return MGameSys.DoStartCoroutine(TJewelStoreManager.Init());
		MJewelStoreUI aUI = TJewelStoreManager.Self.mUI;
		if (CSystem.cUseGoogleIAB && !aUI.isInit)
		{
			if (!sIABInit)
			{
				sIABInit = true;
				TStoreKitManager.Init();
				GoogleIAB.init(cGooglePublicKey);
			}
			GoogleIAB.queryInventory(CSystem.productIdentifier);
			while (aUI.mAndroidBuyState != MJewelStoreUI.eAndroidBuyState.QueryComplete && aUI.mAndroidBuyState != MJewelStoreUI.eAndroidBuyState.QueryFail)
				yield return null;
			// Without an answer the built-in packs are shown.
			aUI.Init();
		}
		gameObject.SetActive(false);
		aUI.StoreToJewelStore();
	}

	private void SecretStoreBtnEvent()
	{
		MGameSys.DoStartCoroutine(StoreToSecretStore());
	}

	private IEnumerator StoreToSecretStore()
	{
		yield return MGameSys.DoStartCoroutine(TSecretStoreManager.Init());
		gameObject.SetActive(false);
		TSecretStoreManager.Self.mUI.Show();
	}

	private void MyCardBtnEvent()
	{
		MGameSys.DoStartCoroutine(StoreToMyCardBuy(false));
	}

	private void TaobaoBtnEvent()
	{
		MGameSys.DoStartCoroutine(StoreToMyCardBuy(true));
	}

	// The price list paid through MyCard, or through Alipay (iTaobao).
	private IEnumerator StoreToMyCardBuy(bool iTaobao)
	{
		yield return MGameSys.DoStartCoroutine(TMyCardBuyManager.Init());
		gameObject.SetActive(false);
		if (iTaobao)
			TMyCardBuyManager.Self.mUI.ToTaobaoList();
		else
			TMyCardBuyManager.Self.mUI.ToMyCardList();
	}

	private void BuyPointBtnEvent()
	{
		MGameSys.DoStartCoroutine(StoreToBuyPoint());
	}

	private IEnumerator StoreToBuyPoint()
	{
		yield return MGameSys.DoStartCoroutine(TBuyPointManager.Init());
		gameObject.SetActive(false);
		TBuyPointManager.Self.mUI.StoreToBuyPoint();
	}
}

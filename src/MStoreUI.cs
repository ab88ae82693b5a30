using System.Collections;
using UnityEngine;

/// <summary>
/// The store hub: JewelStoreBtn opens the jewel store (diamond packs), SecretStoreBtn the secret store; both
/// come back through ToStore. The back button returns to the lobby. In a Google build the jewel store's packs
/// come from Google Play: billing is started once, and the store is built when its SKU query answers.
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
	}

	public override void ShowFinish()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("StoreToMain", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	/// <summary>
	/// Back from the jewel or secret store (MMainUI.RetrunBack sends it).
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
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The store hub: JewelStoreBtn opens the jewel store (diamond packs), SecretStoreBtn the secret store; both
/// come back through ToStore. The back button returns to the lobby.
/// </summary>
public class MStoreUI : MBaseUI
{
	private const int cTitleTextID = 10177;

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
		gameObject.SetActive(false);
		TJewelStoreManager.Self.mUI.StoreToJewelStore();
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

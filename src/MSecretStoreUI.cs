using UnityEngine;

/// <summary>
/// The secret store: an energy refill (store kind 1), 5 soldier slots (kind 3) and 5 equipment slots (kind 4),
/// each a button (EnergyBtn, SLatticeBtn, ELatticeBtn) with its diamond price (…/Price), which rises with each
/// purchase; the back button returns to the store (TStoreManager).
/// </summary>
public class MSecretStoreUI : MBaseUI
{
	private const int cTitleTextID = 10179;

	private TextMesh mEnergyPrice, mSLatticePrice, mELatticePrice;

	public void Init()
	{
		mEnergyPrice = GetComponent<TextMesh>("EnergyBtn/Price");
		mSLatticePrice = GetComponent<TextMesh>("SLatticeBtn/Price");
		mELatticePrice = GetComponent<TextMesh>("ELatticeBtn/Price");
		SetBtn("EnergyBtn", "EnergyBtnEvent");
		SetBtn("SLatticeBtn", "SLatticeBtnEvent");
		SetBtn("ELatticeBtn", "ELatticeBtnEvent");
		SetEnergyPrice();
		SetSLatticePrice();
		SetELatticePrice();
	}

	public override void ShowFinish()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("SecretStoreToStore", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	public void SetEnergyPrice()
	{
		mEnergyPrice.text = GManData.BuyEnergyNeedDiamond().ToString();
	}

	public void SetSLatticePrice()
	{
		mSLatticePrice.text = GManData.SLatticeNeedDimand().ToString();
	}

	public void SetELatticePrice()
	{
		mELatticePrice.text = GManData.ELatticeNeedDimand().ToString();
	}

	private void EnergyBtnEvent()
	{
		GMsgStore.Send_StoreBuy_Msg(1, GManData.BuyEnergyNeedDiamond());
	}

	private void SLatticeBtnEvent()
	{
		GMsgStore.Send_StoreBuy_Msg(3, GManData.SLatticeNeedDimand());
	}

	private void ELatticeBtnEvent()
	{
		GMsgStore.Send_StoreBuy_Msg(4, GManData.ELatticeNeedDimand());
	}

	private void SecretStoreToStore()
	{
		TStoreManager.Self.mUI.gameObject.SetActive(true);
		UnShow();
		TMainUIManger.Self.mUI.RetrunBack(TStoreManager.Self.mUI.gameObject, "ToStore");
	}
}

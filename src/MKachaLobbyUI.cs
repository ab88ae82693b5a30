using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gacha lobby: one draw button per capsule kind, KachaBtn_1 ... KachaBtn_9 always and KachaBtn_11 ... for the
/// card packages open in this build (TCardPackage: package n is capsule kind 10 + n), with the words of the
/// capsules' contents (TKachaContentManager: Content for kinds 1 to 7, KachaBtn_k/Content for the others); and
/// the last draw's cards, one line each (Result/Item0, Item1, ...: the card's name and its class in stars), which
/// join the player's soldiers or equipment. A draw locks the buttons until its cards are shown or a message about
/// it is closed (OnMsgBoxOk).
/// </summary>
public class MKachaLobbyUI : MBaseUI
{
	private const int cTitleTextID = 10180;
	// Capsule kinds 1 to cFixedKindNum are always sold; card package n (1 to cPackNum) is kind cPackKind + n.
	private const int cFixedKindNum = 9, cPackKind = 10, cPackNum = 20;

	private bool mIsDrawing;
	private int mLineNum;

	public void Init()
	{
		TKachaContent aContent = TKachaContentManager.Self.mData[0];
		for (int aKind = 1; aKind <= cFixedKindNum; aKind++)
			SetKachaBtn(aKind);
		SetContent("Content", aContent.IDForTop7);
		SetContent("KachaBtn_8/Content", aContent.IDFor8);
		SetContent("KachaBtn_9/Content", aContent.IDFor9);
		for (int aPack = 1; aPack <= cPackNum; aPack++)
		{
			if (TCardPackage.Self.GetCardPackage(DefineCenter.sDefineKind, aPack) == 0)
				continue;
			SetKachaBtn(cPackKind + aPack);
			SetContent("KachaBtn_" + (cPackKind + aPack) + "/Content", (int)typeof(TKachaContent).GetField("IDForPack_" + aPack).GetValue(aContent));
		}
	}

	private void SetKachaBtn(int iKind)
	{
		SetBtn("KachaBtn_" + iKind, "KachaBtnEvent").AddComponent<MItem>().mID = iKind;
	}

	private void SetContent(string iPath, int iTextID)
	{
		GetComponent<TextMesh>(iPath).text = iTextID == 0 ? string.Empty : TUITextManager.Self.GetUIText(iTextID);
	}

	/// <summary>
	/// The draws check the room left in the soldier and equipment stores: their counts are taken from the player
	/// record.
	/// </summary>
	public override void ShowFinish()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		TMainUIManger.Self.BackBtn("KachaLobbyToMain", gameObject, TUITextManager.Self.GetUIText(cTitleTextID));
	}

	private void KachaBtnEvent(GameObject iObj)
	{
		if (mIsDrawing)
			return;
		mIsDrawing = true;
		GMsgStore.Send_CapsuleToy_Msg((byte)iObj.GetComponent<MItem>().mID);
	}

	/// <summary>
	/// The draw is over without cards (refused, or the store is full): the buttons work again.
	/// </summary>
	public void OnMsgBoxOk()
	{
		mIsDrawing = false;
	}

	public IEnumerator PlayTurnEggAnim(ushort iNewXP, ushort iOldXP, byte iTeam, byte iClass, ushort iItemID, byte iKind)
	{
		return PlayTurnEgg10Anim(new[] { iNewXP }, new[] { iOldXP }, new[] { iTeam }, new[] { iClass }, new[] { iItemID }, new[] { iKind });
	}

	public IEnumerator PlayTurnEgg11Anim(ushort[] iNewXP, ushort[] iOldXP, byte[] iTeam, byte[] iClass, ushort[] iItemID, byte[] iKind)
	{
		return PlayTurnEgg10Anim(iNewXP, iOldXP, iTeam, iClass, iItemID, iKind);
	}

	/// <summary>
	/// Shows the soldiers drawn (iItemID: their monster ids; iClass: their classes) and adds them to the soldiers.
	/// </summary>
	public IEnumerator PlayTurnEgg10Anim(ushort[] iNewXP, ushort[] iOldXP, byte[] iTeam, byte[] iClass, ushort[] iItemID, byte[] iKind)
	{
		List<TSaveItem> aItemList = new List<TSaveItem>(GManData.mPlayer.ItemAy ?? new TSaveItem[0]);
		string[] aLineAy = new string[iItemID.Length];
		for (int i = 0; i < aLineAy.Length; i++)
		{
			aItemList.Add(new TSaveItem(true) { ID = iItemID[i] });
			aLineAy[i] = SoldierName(iItemID[i]) + Stars(iClass[i]);
		}
		GManData.mPlayer.ItemAy = aItemList.ToArray();
		GManData.mNowItemNum += iItemID.Length;
		return ShowResult(aLineAy);
	}

	public IEnumerator PlayTurnEggWeaponAnim(ushort iOldXP, byte iClass)
	{
		return PlayTurnEggWeapon10Anim(new[] { iOldXP }, new[] { iClass });
	}

	/// <summary>
	/// Shows the weapons drawn (iOldXP: their equipment ids; iClass: their classes) and adds them to the equipment.
	/// </summary>
	public IEnumerator PlayTurnEggWeapon10Anim(ushort[] iOldXP, byte[] iClass)
	{
		List<TSaveEItem> aEItemList = new List<TSaveEItem>(GManData.mPlayer.EItemAy ?? new TSaveEItem[0]);
		string[] aLineAy = new string[iOldXP.Length];
		for (int i = 0; i < aLineAy.Length; i++)
		{
			aEItemList.Add(new TSaveEItem { ID = iOldXP[i] });
			aLineAy[i] = EquipName(iOldXP[i]) + Stars(iClass[i]);
		}
		GManData.mPlayer.EItemAy = aEItemList.ToArray();
		GManData.mNowEItemNum += iOldXP.Length;
		return ShowResult(aLineAy);
	}

	// Writes one line per card, clears the lines of a longer earlier draw, then unlocks the buttons.
	private IEnumerator ShowResult(string[] iLineAy)
	{
		for (int i = 0; i < Mathf.Max(iLineAy.Length, mLineNum); i++)
			GetComponent<TextMesh>("Result/Item" + i).text = i < iLineAy.Length ? iLineAy[i] : string.Empty;
		mLineNum = iLineAy.Length;
		mIsDrawing = false;
		yield break;
	}

	private static string Stars(byte iClass)
	{
		return " " + new string('★', iClass);
	}

	private static string SoldierName(ushort iID)
	{
		if (TFileMonster.Self == null || !TFileMonster.Self.mMonster.IsHave(iID))
			return iID.ToString();
		return TUITextManager.Self.GetUIText(TFileMonster.Self.mMonster.FindData(iID).NameID);
	}

	private static string EquipName(ushort iID)
	{
		if (TEquip.Self == null || !TEquip.Self.mData.IsHave(iID))
			return iID.ToString();
		return TUITextManager.Self.GetUIText(TEquip.Self.mData.FindData(iID).NameID);
	}

	private void KachaLobbyToMain()
	{
		UnShow();
		TMainUIManger.Self.mUI.RetrunBack(TMainUIManger.Self.mUI.gameObject, "ToGame");
	}
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The gacha lobby: one draw button per capsule kind that the server answers (KachaBtn_1, KachaBtn_2, ...), and
/// the last draw's cards, one line each (Result/Item0, Item1, ...: the card's name and its class in stars).
/// A draw locks the buttons until its cards are shown or a message about it is closed (OnMsgBoxOk).
/// </summary>
public class MKachaLobbyUI : MBaseUI
{
	private const int cTitleTextID = 10180;
	// The capsule kinds of GMsgStore.Send_CapsuleToy_Msg that Rec_CapsuleToy_Msg answers.
	private static readonly byte[] cKindAy = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 11, 12, 13 };

	private bool mIsDrawing;
	private int mLineNum;

	public void Init()
	{
		foreach (byte aKind in cKindAy)
		{
			SetBtn("KachaBtn_" + aKind, "KachaBtnEvent").AddComponent<MItem>().mID = aKind;
		}
	}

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
	/// Shows the soldiers drawn (iItemID: their monster ids; iClass: their classes).
	/// </summary>
	public IEnumerator PlayTurnEgg10Anim(ushort[] iNewXP, ushort[] iOldXP, byte[] iTeam, byte[] iClass, ushort[] iItemID, byte[] iKind)
	{
		string[] aLineAy = new string[iItemID.Length];
		for (int i = 0; i < aLineAy.Length; i++)
			aLineAy[i] = SoldierName(iItemID[i]) + Stars(iClass[i]);
		return ShowResult(aLineAy);
	}

	public IEnumerator PlayTurnEggWeaponAnim(ushort iOldXP, byte iClass)
	{
		return PlayTurnEggWeapon10Anim(new[] { iOldXP }, new[] { iClass });
	}

	/// <summary>
	/// Shows the weapons drawn (iOldXP: their equipment ids; iClass: their classes).
	/// </summary>
	public IEnumerator PlayTurnEggWeapon10Anim(ushort[] iOldXP, byte[] iClass)
	{
		string[] aLineAy = new string[iOldXP.Length];
		for (int i = 0; i < aLineAy.Length; i++)
			aLineAy[i] = EquipName(iOldXP[i]) + Stars(iClass[i]);
		return ShowResult(aLineAy);
	}

	// Writes one line per card, clears the lines of a longer earlier draw, then unlocks the buttons.
	private IEnumerator ShowResult(string[] iLineAy)
	{
		for (int i = 0; i < Mathf.Max(iLineAy.Length, mLineNum); i++)
			GetComponent<TextMesh>("Result/Item" + i).text = i < iLineAy.Length ? iLineAy[i] : string.Empty;
		mLineNum = iLineAy.Length;
		yield return null;
		mIsDrawing = false;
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

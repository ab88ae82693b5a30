/*
 * Holds the role choices for character creation and the panel that shows them. Each of the three
 * buttons carries its TSelectRoleData through an MItem, and a click on any of them goes to
 * SelectBtnEvent, which fills and opens the info panel. ShowFinish runs by name after Show. It
 * points the back button to the name panel and plays every login NPC's wave animation.
 * bCreatePlayer is set true there and false whenever the panel is left for the name or info panel.
 */
using UnityEngine;

/// <summary>
/// A role entry passed between panels: in mRoleDataAy each ID equals the entry's index, and the
/// name and history are localized strings.
/// </summary>
public struct TSelectRoleData
{
	public int ID;
	public string RoleName;
	public string RoleHistory;
	public TSelectRoleData(int iID,string iRoleName, string iRoleHistory)
	{
		this.ID = iID;
		this.RoleName = iRoleName;
		this.RoleHistory = iRoleHistory;
	}
}
/// <summary>
/// 創角角色選擇介面
/// </summary>
public class MSelectBtnUI : MBaseUI
{
	UIButtonMessage mGreenBtn; 
	UIButtonMessage mRedBtn;
	UIButtonMessage mDarkBtn;
	//紀錄是由創角按下返回選擇按鈕，或是由選擇按鈕按下選擇
	public bool bCreatePlayer;
	
	//創角角色選擇內容介紹
	TSelectRoleData[] mRoleDataAy = new TSelectRoleData[]{
		new TSelectRoleData(0,TUITextManager.Self.GetUIText(13),
							TUITextManager.Self.GetUIText(9) + TUITextManager.Self.GetUIText(13)),
		new TSelectRoleData(1,TUITextManager.Self.GetUIText(12),
							TUITextManager.Self.GetUIText(9) + TUITextManager.Self.GetUIText(12)),
		new TSelectRoleData(2,TUITextManager.Self.GetUIText(11),
							TUITextManager.Self.GetUIText(9) + TUITextManager.Self.GetUIText(11)),
		new TSelectRoleData(3,TUITextManager.Self.GetUIText(23547),
							TUITextManager.Self.GetUIText(9) + TUITextManager.Self.GetUIText(23547))
	};
	
	/// <summary>
	/// The mRoleDataAy initializer runs when the component is added, so TUITextManager.Self must
	/// already exist by then; each history is text 9 followed by the role name. Only entries 0 to 2
	/// are attached to buttons here, and entry 3 is reached only through GetRoleData.
	/// </summary>
	public void Init()
	{
		mGreenBtn = this.AddComponent<UIButtonMessage>("GreenBtn");
		mRedBtn = this.AddComponent<UIButtonMessage>("RedBtn");
		mDarkBtn = this.AddComponent<UIButtonMessage>("DarkBtn");
		
		// All three buttons start inactive, and Init wires them without showing them.
		mGreenBtn.gameObject.SetActive(false);
		mRedBtn.gameObject.SetActive(false);
		mDarkBtn.gameObject.SetActive(false);
		
		// 綠色人物按鈕事件
		mGreenBtn.trigger = UIButtonMessage.Trigger.OnClick;
		mGreenBtn.target = gameObject;
		mGreenBtn.functionName = "SelectBtnEvent";
		MItem aSoldierItem = mGreenBtn.AddComponent<MItem>();
		aSoldierItem.mObject = mRoleDataAy[0];
		// 紅色人物按鈕事件
		mRedBtn.trigger = UIButtonMessage.Trigger.OnClick;
		mRedBtn.target = gameObject;
		mRedBtn.functionName = "SelectBtnEvent";
		aSoldierItem = mRedBtn.AddComponent<MItem>();
		aSoldierItem.mObject = mRoleDataAy[1];
		// 黑色人物按鈕事件
		mDarkBtn.trigger = UIButtonMessage.Trigger.OnClick;
		mDarkBtn.target = gameObject;
		mDarkBtn.functionName = "SelectBtnEvent";
		aSoldierItem = mDarkBtn.AddComponent<MItem>();
		aSoldierItem.mObject = mRoleDataAy[2];
	}

	public void Free()
	{
		GameObject.Destroy(gameObject);
	}

	public void PlayerNameToSelectBtn()
	{
		TLoginManager.Self.mUI.ShowTitle(TUITextManager.Self.GetUIText(9));
		TLoginManager.Self.mUI.SetBackBtn(null,null);
		// ShowFinish is passed as a string, so it must stay a method of that name on this object.
		Show(gameObject,"ShowFinish");
	}

	void SelectBtnToPlayerName()
	{	
		//檢查輸入名稱介面是否處於displaying
		if(TCreatPlayerManager.Self.mPlayerNameUI.gameObject.activeSelf == true)
			return;
		
		//回上一頁時，已選擇人物就不要再次顯示
		TCreatPlayerManager.Self.mSelectBtnUI.bCreatePlayer = false;
		
		// The name panel is activated before UnShow, and the title's return action then points to
		// SeverSelectToCreatPlayer, which fills in a fresh random name.
		TCreatPlayerManager.Self.mPlayerNameUI.gameObject.SetActive(true);
		
		UnShow();
		TLoginManager.Self.mUI.ReturnTitle(TCreatPlayerManager.Self.mPlayerNameUI.gameObject,
			"SeverSelectToCreatPlayer");
	}
	
    public void SelectBtnEvent(GameObject iBtn)
	{
		// The cast unboxes the MItem payload, so it throws if a button's mObject is not a
		// TSelectRoleData. It runs before the active-panel check.
		TSelectRoleData aData = (TSelectRoleData)iBtn.GetComponent<MItem>().mObject;
		//檢查創角其他介面是否處於displaying
		if(TCreatPlayerManager.Self.mSortInfoUI.gameObject.activeSelf == true)
			return;
		
		TCreatPlayerManager.Self.mSelectBtnUI.bCreatePlayer = false;
		
		TCreatPlayerManager.Self.mSortInfoUI.gameObject.SetActive(true);
		TCreatPlayerManager.Self.mSortInfoUI.SetContent(aData);
		TCreatPlayerManager.Self.mSortInfoUI.SelectBtnToSortInfo();
		MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.SelectMainSoldier_2;
	}

	public void SelectToNpc()
	{
		UnShow();
		TLoginManager.Self.mUI.ReturnTitle(null,null);
		
	}

	public TSelectRoleData GetRoleData(byte iIndex)
	{
		// Indexes 0 to 3 match the IDs, and any larger byte throws IndexOutOfRangeException.
		return mRoleDataAy[iIndex];
	}

	void ShowFinish()
	{
		//允許創角角色介面返回選擇按鈕，換之此為選擇按鈕剛開啟時
		TCreatPlayerManager.Self.mSelectBtnUI.bCreatePlayer = true;
		TLoginManager.Self.mUI.SetBackBtn(gameObject,"SelectBtnToPlayerName");
		//該角色走出來的動畫
		int aCount = TLoginManager.Self.mUI.mLoginNpcList.Count;
		for(int i = 0;i < aCount;i++)
		{
			// Each NPC's wave is started as its own coroutine on MGameSys, so all of them play at
			// the same time rather than one after another.
			MGameSys.DoStartCoroutine(TLoginManager.Self.mUI.mLoginNpcList[i].PlayAnim(eSangoAnim.Wave));
		}
		
		MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.SelectMainSoldier;
	}
}

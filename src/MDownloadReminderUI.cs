/*
 * Shows a prompt that offers to download now or later, with a quick-login checkbox. Init wires
 * each clickable child to a method on this object by its string name, so the strings must match
 * DownloadNow, DownloadLater and CheckBox exactly. A choice sets mDownload and mDownloadOrNot for
 * other code to read. It then saves the reminder setting, turning reminders off first if the box
 * is ticked, and hides the panel. Free destroys the panel.
 */
using UnityEngine;

public class MDownloadReminderUI : MBaseUI
{
	
	GameObject mDownloadLaterObj;	//開始遊戲之後再下載選項	
	GameObject mDownloadNowObj;		//現在就下載選項
	GameObject mCheckBox;			//快速登入勾選框
	TextMesh mCheckBtnWord;			//勾選框旁邊的文字
	TextMesh mIDBtnWord;			//下載後再選項的文字
	TextMesh mLoginBtnWord;			//現在就下載選項文字
	TextMesh mContentWord;			//說明
	TextMesh mTitleWord;
	public bool mDownload = false;	//下載選項有沒順利被按下
	public bool mDownloadOrNot;		//現在就下載->true;之後再說->false
	bool mCheck = false;			//快速登入勾選框有沒有被打勾
	
	public void Init()
	{
		mCheckBtnWord = CreateTextMesh("CheckBtn/Word_1", 201103, "#000000");
		mIDBtnWord = CreateTextMesh("IDBtn/Word", 201104, "#FFFFFF");
		mLoginBtnWord = CreateTextMesh("LogginBtn/Word", 201105, "#FFFFFF");
		mContentWord = CreateTextMesh("Word_1", 201106, "#FFFFFF");
		mTitleWord = CreateTextMesh("Word_Title", 201107, "#000000");

		mDownloadLaterObj = CreateUIMessage("IDBtn", "DownloadLater");
		mDownloadNowObj = CreateUIMessage("LogginBtn", "DownloadNow");	
		mCheckBox = CreateUIMessage("CheckBtn", "CheckBox");
		// The tick mark starts hidden to agree with mCheck being false, and CheckBox always flips
		// the two together.
		mCheckBox.FindChild("Check").gameObject.SetActive(false);

	}
	
	//建立TextMesh
	TextMesh CreateTextMesh(string iObjName, int iUITextNum, string iColor)
	{
		TextMesh aTextMesh = this.GetComponent<TextMesh>(iObjName);
        TDynamicTextManager.Self.AddFont(aTextMesh);
	    // Looks up the localized text by number and wraps it in the given colour, e.g. text 201103
	    // in #000000 for the checkbox caption.
	    aTextMesh.text = TUITextManager.Self.GetUIText(iUITextNum).ToHtmlColor(iColor);
		return aTextMesh;
	}
	
	//建立UIButtonMessage
	GameObject CreateUIMessage(string iObjName, string iFunctionName)
	{
		GameObject aObj = this.FindChild(iObjName).gameObject;
		UIButtonMessage aUIMessage = aObj.AddComponent<UIButtonMessage>();
		aUIMessage.trigger = UIButtonMessage.Trigger.OnClick;
		aUIMessage.target = gameObject;
		// The button calls the method with this name on this object, so renaming a handler means
		// changing the string too.
		aUIMessage.functionName = iFunctionName;
		return aObj;
	}
	
	//現在馬上下載
	public void DownloadNow()
	{
		mDownload = true;
		mDownloadOrNot = true;	//player想要下載客戶端
		if(mCheck == true)		//玩家有勾選快速登入
		{
			TReminderManager.Self.SetNoMoreRemind(true);	//快速登入下次開遊戲不需要check
		}
		// SetNoMoreRemind is only called when the box is ticked, so an unticked box never passes
		// false here.
		TReminderManager.Self.SaveSetting();	//存設定
		gameObject.SetActive(false);
		
	}
	
	//延遲遊戲開始後再下載
	public void DownloadLater()
	{
		mDownload = true;
		mDownloadOrNot = false;	//player不想要玩下載客戶端
		if(mCheck == true)	//玩家有勾選快速登入
		{
			TReminderManager.Self.SetNoMoreRemind(true);	//快速登入下次開遊戲不需要check
		}
		TReminderManager.Self.SaveSetting();	//存設定
		gameObject.SetActive(false);
	}
	
	//快速登入打勾
	public void CheckBox()
	{
		if(mCheck == false)
		{
			mCheckBox.FindChild("Check").gameObject.SetActive(true);
			mCheck = true;
		}
		else if(mCheck == true)
		{
			mCheckBox.FindChild("Check").gameObject.SetActive(false);
			mCheck = false;
		}
	}

	//關閉並銷毀分包選項面板
	public void Free()
	{
		GameObject.Destroy(gameObject);
	}
}

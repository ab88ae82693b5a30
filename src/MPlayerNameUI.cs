/*
 * Runs the character-name panel: a name box and a code box, each shown through its own TextMesh
 * child, plus a random-name button. Init lays the panel out per language and hides the code box
 * when TFileWeb.Self.IsOpen(2) is false. SeverSelectToCreatPlayer shows the panel and fills in a
 * random name. Update redraws both TextMesh labels every frame from the inputs and adds a blinking
 * cursor to the focused one. OkBtnEvent checks the name length before sending it. CheckNameFinish
 * sends the code if one was typed and otherwise advances the guide. PlayerNameToSelectBtn leaves
 * for the role panel and plays a cutscene only the first time.
 */
using UnityEngine;

public class MPlayerNameUI : MBaseUI
{
	public TextMesh mWordName;
	public TextMesh mWordCode;
	public UIInput mInPutName;
	public UIInput mInPutCode;
	UIButtonMessage mOkBtn;
	UIButtonMessage mRandomBtn;
	TextMesh mTitleWord;
	float mCursorBlinkTime;
	bool mCutSceneOnceFlag = false;

	public void Init()
	{	
		// Reset here so that a fresh Init brings back the one-time cutscene in
		// PlayerNameToSelectBtn.
		mCutSceneOnceFlag = false;
		// 名字輸入框
		mInPutName = GBuild.GetBuildPrefab<UIInput>("Input/Input","Input");
		mInPutName.gameObject.GetComponent<BoxCollider>().center = new Vector3(172f, 10f, -10f);
		mInPutName.gameObject.GetComponent<BoxCollider>().size = new Vector3(330f, 40f, 0f);
		mWordName = this.GetComponent<TextMesh>("Word_Name");
		TDynamicTextManager.Self.AddFont(mWordName);
		// The TextMesh is reparented under the input box so it moves with it, and Update writes
		// the visible name into it.
		mInPutName.gameObject.AddChild(mWordName.gameObject);
		mWordName.anchor = TextAnchor.MiddleLeft;
		mWordName.renderer.material.SetColor("_Color",Color.black);
		mWordName.transform.localPosition = new Vector3(11.24815f, 20.3888f, -9f);
		this.AddChild(mInPutName.gameObject);
		// 名字標題
		TextMesh aNameTitle = this.GetComponent<TextMesh>("Word_Title_1");
		aNameTitle.text = TUITextManager.Self.GetUIText(200198) + ":";
		TDynamicTextManager.Self.AddFont(aNameTitle);
		// 密碼標題
		aNameTitle = this.GetComponent<TextMesh>("Word_Title_2");
		aNameTitle.text = TUITextManager.Self.GetUIText(200320) + ":";
		TDynamicTextManager.Self.AddFont(aNameTitle);
		
		//TWD 文字訊息不同
		if(CSystem.cLanguage != "TAI")
		{
			aNameTitle = this.GetComponent<TextMesh>("Word");
			// Languages other than TAI wrap hint text 200321 at 40 via ToNewline, while TAI wraps
			// it at 60.
			aNameTitle.text = (TUITextManager.Self.GetUIText(200321)).ToNewline(40);
			TDynamicTextManager.Self.AddFont(aNameTitle);
		}
		//TWD 文字訊息不同-
		else
		{
			aNameTitle = this.GetComponent<TextMesh>("Word");
			aNameTitle.text = (TUITextManager.Self.GetUIText(200321)).ToNewline(60);
			TDynamicTextManager.Self.AddFont(aNameTitle);
		}

		mTitleWord = this.GetComponent<TextMesh>("Word_Title");
		TDynamicTextManager.Self.AddFont(mTitleWord);
		mTitleWord.text = TUITextManager.Self.GetUIText(200198).ToHtmlColor("#000000");
		// The input's own label is pushed out to 10000,10000, so only the TextMesh that Update
		// draws is seen.
		mInPutName.FindChild("Label").gameObject.LocalPostion(new Vector3(10000f, 10000f, 0f));
		mInPutName.LocalPostion(new Vector3(-236.8797f, 88.70374f, -0.9242859f));
		
		// 密碼輸入框
		mInPutCode = GBuild.GetBuildPrefab<UIInput>("Input/Input","Input");
		mInPutCode.gameObject.GetComponent<BoxCollider>().center = new Vector3(172f, 10f, -10f);
		mInPutCode.gameObject.GetComponent<BoxCollider>().size = new Vector3(330f, 40f, 0f);
		mWordCode = this.GetComponent<TextMesh>("Word_Code");
		TDynamicTextManager.Self.AddFont(mWordCode);
		mInPutCode.gameObject.AddChild(mWordCode.gameObject);
		mWordCode.anchor = TextAnchor.MiddleLeft;
		mWordCode.transform.localPosition = new Vector3(13.78674f, 29.30750f, 36.34692f);
		this.AddChild(mInPutCode.gameObject);
		mInPutCode.FindChild("Label").gameObject.LocalPostion(new Vector3(10000f, 10000f, 0f));
		mInPutCode.LocalPostion(new Vector3(-236.8797f, -17.61208f, -0.9242859f));

		// ok按鈕事件
		mOkBtn = this.AddComponent<UIButtonMessage>("OkBtn");
		mOkBtn.trigger = UIButtonMessage.Trigger.OnClick;
		mOkBtn.target = gameObject;
		mOkBtn.functionName = "OkBtnEvent";
		TextMesh aOkBtnWord = this.GetComponent<TextMesh>("OkBtn/Word");
		TDynamicTextManager.Self.AddFont(aOkBtnWord);
		aOkBtnWord.text = TUITextManager.Self.GetUIText(200014);

		// random按鈕事件
		mRandomBtn = this.AddComponent<UIButtonMessage>("Random");
		mRandomBtn.trigger = UIButtonMessage.Trigger.OnClick;
		mRandomBtn.target = gameObject;
		mRandomBtn.functionName = "RandomBtnEvent";
		this.FindChild("Random").gameObject.transform.localPosition = new Vector3(133.9771f,100.7924f,-10f);
		//繁中不需要隨機
		if(  CSystem.cLanguage == "EN" || CSystem.cLanguage == "TAI" || CSystem.cLanguage == "KR")
		{
			mRandomBtn.gameObject.SetActive(false);
		}

		mCursorBlinkTime = 0f;
		
		//TWD& KR 文字訊息不同
		if(CSystem.cLanguage == "EN" || CSystem.cLanguage == "TAI" || CSystem.cLanguage == "KR")
		{
			this.FindChild("WoodFrame").gameObject.LocalScale(new Vector3(488f,550f,1f));
			this.FindChild("InfoFrame").gameObject.LocalScale(new Vector3(430.7563f,370f,1f));
			mOkBtn.LocalPostion(new Vector3(-38.99535f, -251.0084f,0f));
			this.FindChild("Word").gameObject.LocalPostion(new Vector3(-230.6675f, -112.1744f,0f));
			mOkBtn.GetComponent<UIButtonOffset>().enabled = false;
		}
		//判斷能否輸入密碼
		if(TFileWeb.Self != null)
		{
			if(TFileWeb.Self.IsOpen(2) == false)
			{
				DisableCode();
			}
		}
		// maxChars caps typing, and OkBtnEvent separately rejects names whose Big5 length is over
		// 16.
		mInPutName.maxChars = CSystem.sMaxNameLength;
	}

	public void Free()
	{
		GameObject.Destroy(gameObject);
	}

	public void SeverSelectToCreatPlayer()
	{
		// Shows the panel with a title that has no back button, pre-fills a random name and clears
		// the new-user guide step.
		TLoginManager.Self.mUI.DoNewPlayer();
		this.Show();
		TLoginManager.Self.mUI.ShowTileNoBackBtn(TUITextManager.Self.GetUIText(200198));
		InitInput();
		MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.None;
	}

	public void OkBtnEvent()
	{
		// The checks run in order. A name under 2 characters shows text 24's sibling text 23, and
		// a Big5 length over 16 shows text 24. A one-letter name never reaches the Big5 test, and
		// only a name that passes both checks is sent.
		if(mInPutName.text.Length < 2 )
		{
			Debug.Log(TUITextManager.Self.GetUIText(23));
			string pMsg = TUITextManager.Self.GetUIText(23);
			MInfoBox.Self.ShowMessage(pMsg,string.Empty);
		}
		else if(mInPutName.text.GetBig5Len() > 16)
		{
			Debug.Log(TUITextManager.Self.GetUIText(24));
			string pMsg = TUITextManager.Self.GetUIText(24);
			MInfoBox.Self.ShowMessage(pMsg,string.Empty);
		}
		else
		{
			GMsgCreatePlayer.Send_CheckName_Msg(mInPutName.text);
		}
	}

	public void CheckNameFinish()
	{
		// 檢查代號
		if( mInPutCode.text.Length > 0 )
		{
			GMsgFriend.Send_CheckEntertainCode_Msg(mInPutCode.text);
		}
		else
		{
			MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.PlayerName_Step_2;
			// On SANGO_LU2 at quality level 0 the map shader and effect are switched back, undoing
			// what ShowFinish sets at level 0.
			if(CSystem.cLoginMapType == (int)TLoginMapType.SANGO_LU2 && QualitySettings.GetQualityLevel() == 0 )
			{
				if(TLoginMap.Self != null && TLoginMap.Self.mMapObj != null)
				{
					TLoginMap.Self.mMapObj.renderer.sharedMaterials[0].shader = Shader.Find("Custom/Transparent Cutout");
					Transform pEffectTransform = TLoginMap.Self.mMapObj.FindChild("effect");
					if(pEffectTransform != null)
						pEffectTransform.gameObject.SetActive(true);
				}
			}
		}
	}

	public void CheckCodeFail()
	{
		// 把密碼輸入清除
		mInPutCode.text = string.Empty;
	}
	
	public void PlayerNameToSelectBtn()
	{
		//檢查人物選擇介面是否處於displaying
		if(TCreatPlayerManager.Self.mSelectBtnUI.gameObject.activeSelf == true)
			return;
			
		// Only the first call after Init plays a cutscene, placing the camera first for SANGO_LU2
		// and TABLE_BOARD. Other map types fall back to CY_LOGIN_3, and later calls take the path
		// without a cutscene.
		if(mCutSceneOnceFlag == false)
		{
			mCutSceneOnceFlag = true;
			TCreatPlayerManager.Self.mSelectBtnUI.gameObject.SetActive(true);
			TLoginManager.Self.mUI.ReturnTitle(null,null);

			this.UnShow();
			switch(CSystem.cLoginMapType)
			{
			case (int)TLoginMapType.SANGO_LU1:
				TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_LOGIN_3);
				break;
			case (int)TLoginMapType.SANGO_LU2:
				MGameSys.Self.mCamera3D.transform.position = new Vector3(5.169895f,-16.60437f,11.79545f);
				MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(14.13565f,182.9167f, 2.476217E-07f);
				TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_LOGIN2_3);
				break;
			case (int)TLoginMapType.TABLE_BOARD:
				MGameSys.Self.mCamera3D.transform.position = new Vector3(2.151978f,-17.57013f,11.72121f);
				MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(6.58046f,181.8675f, 0f);
				TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_LOGIN3_2);
				break;
			default:
				TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_LOGIN_3);
				break;
			}
		}
		else
		{
			this.PlayerNameToSelectBtnNoCutScene();
		}
	}
	public void PlayerNameToSelectBtnNoCutScene()
	{
			TCreatPlayerManager.Self.mSelectBtnUI.gameObject.SetActive(true);
			// Unlike the cutscene path, this points the title's return action at
			// PlayerNameToSelectBtn on the selection panel.
			TLoginManager.Self.mUI.ReturnTitle(TCreatPlayerManager.Self.mSelectBtnUI.gameObject,"PlayerNameToSelectBtn");
			this.UnShow();
		
	}
	private void InitInput()
	{
		// Random.Range with int bounds excludes the upper bound, so each index falls below
		// mFirstIndex or mSecondIndex whenever that count is positive. If either count is 0,
		// Range(0,0) returns 0, the check below fails and the name stays empty.
		int aFirstIndex = UnityEngine.Random.Range(0,TPlayerRandomName.Self.mFirstIndex);
		int aSecondIndex = UnityEngine.Random.Range(0,TPlayerRandomName.Self.mSecondIndex);
		
		string pInputInit="";
		
		//GM 提示說亂數產生器可能有問題,亂數的數值可能會超過ＦＩＲＳＴ＆ＳＥＣＯＮＤ陣列的長度所以拉用if來判斷
		if(aFirstIndex >= 0 && aFirstIndex < TPlayerRandomName.Self.mFirstIndex && 
		   aSecondIndex >= 0 && aSecondIndex < TPlayerRandomName.Self.mSecondIndex)
		{
			// Both indices read the same mDataAy array, joining one entry's FirstStr to another's
			// SecondStr. For example, indices 3 and 7 give entry 3's first part followed by entry
			// 7's second part.
			pInputInit = TPlayerRandomName.Self.mDataAy[aFirstIndex].FirstStr +
		   				 TPlayerRandomName.Self.mDataAy[aSecondIndex].SecondStr; 
		}

		if(mWordName != null)
			mWordName.text = pInputInit;
		// For EN, TAI and KR only the TextMesh receives the name, not the input, and Update
		// rewrites that TextMesh from the input text every frame.
		if(CSystem.cLanguage != "EN" && CSystem.cLanguage != "TAI" && CSystem.cLanguage != "KR")
		{
			mInPutName.text = pInputInit;
		}
		
	}

	public void RandomBtnEvent()
	{
		InitInput();
	}

	private void Update()
	{
		if(mInPutName == null) return;
		if(mWordName == null) return;
		
		// The timer cycles between -0.5 and 0.5: once it passes 0.5 it drops by 1.0. The '|'
		// cursor shows while the timer is non-negative and hides while it is negative, about half
		// a second each.
		mCursorBlinkTime += Time.deltaTime;
		
		if( mCursorBlinkTime > 0.5f )
			mCursorBlinkTime -= 1.0f;
		
		if(mInPutName.selected == true)
		{
			// The name is filtered every frame whether it is focused or not, while the code text
			// is never filtered.
			mInPutName.text = mInPutName.text.FilterIllegal();
			if(mCursorBlinkTime >= 0.0f)
			{
				mWordName.text = "<color=#000000ff>"+mInPutName.text + "|</color>";	
			}
			else
			{
				mWordName.text = "<color=#000000ff>"+mInPutName.text + "</color>";
			}
		}
		else
		{
			mInPutName.text = mInPutName.text.FilterIllegal();
			mWordName.text = "<color=#000000ff>"+mInPutName.text + "</color>";	
		}

		if(mInPutCode.selected == true)
		{
			if(mCursorBlinkTime >= 0.0f)
			{
				mWordCode.text = "<color=#000000ff>"+mInPutCode.text + "|</color>";	
			}
			else
			{
				mWordCode.text = "<color=#000000ff>"+mInPutCode.text + "</color>";
			}		
		}
		else
		{
			mWordCode.text = "<color=#000000ff>"+mInPutCode.text + "</color>";	
		}
	}

	//關閉密碼功能
	public void DisableCode()
	{
		this.FindChild("Frame_Code").gameObject.SetActive(false);
		this.FindChild("Word").gameObject.SetActive(false);
		this.FindChild("Word_Title_2").gameObject.SetActive(false);
		this.FindChild("Frame_Code").gameObject.SetActive(false);
		
		// Shrinks both frames to the shorter layout without the code row and moves the OK button
		// up with its offset behaviour turned off.
		this.FindChild("InfoFrame").transform.localScale = new Vector3(430f, 150, 1f);
		this.FindChild("WoodFrame").transform.localScale = new Vector3(488f,310f,1f);
		this.FindChild("OkBtn").transform.localPosition = new Vector3(-46.20473f,-23.87017f,0f);
		this.GetComponent<UIButtonOffset>("OkBtn").enabled = false;
		mInPutCode.gameObject.SetActive(false);
	}
	
	public override void ShowFinish()
	{
		base.ShowFinish();
		// On SANGO_LU2 at quality level 0 this swaps the map to the Custom/Transparent shader and
		// hides its effect child. CheckNameFinish switches both back when no code is entered.
		if(CSystem.cLoginMapType == (int)TLoginMapType.SANGO_LU2 && QualitySettings.GetQualityLevel() == 0 )
		{
			if(TLoginMap.Self != null && TLoginMap.Self.mMapObj != null)
			{
				TLoginMap.Self.mMapObj.renderer.sharedMaterials[0].shader = Shader.Find("Custom/Transparent");
				Transform pEffectTransform = TLoginMap.Self.mMapObj.FindChild("effect");
				if(pEffectTransform != null)
					pEffectTransform.gameObject.SetActive(false);
			}
		}
	}

}

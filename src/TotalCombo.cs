/*
 * Shows the combo counter, its bonus percentage and a timed combo-rank hint on the puzzle UI.
 * Awake builds both displays from prefabs under Puzzle.Self.mUI, caches their labels, animations
 * and hint sprite, hides them, and picks a language atlas for the hint. SetComboNum raises the
 * shown count and calls SetComboPer for the percentage. SetComboHint is a coroutine, so it must be
 * run with StartCoroutine, and it relies on the count SetComboNum stored. Awake must have run
 * before either is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TotalCombo : MonoBehaviour 
{
	private GameObject	mComboObj;			//-- 連擊物件
	private UILabel		mComboNumStr;		//-- 連擊數字
	private UILabel		mComboPerStr;		//-- 連擊長條
	private int			mComboNum;			//-- 連擊數
	private int			mComboPer;			//-- 連擊長條數

	private Animation 	mComboNumAni;		//-- 數字動畫  
	private Animation 	mComboPerAni;		//-- 長條動畫


	private GameObject	mComboHintObj;		//-- 連擊Hint
	private UISprite 	mComboHintPic;		//-- 連擊Hint貼圖路徑

	
	// Use this for initialization
	void Start () 
	{


    }
	// Update is called once per frame
	void Update () 
	{


    }

	void Awake()
	{
        //-- 載入物件
        GameObject aPrefab = Resources.Load("Puzzle/Combo_2") as GameObject;
        mComboObj = GameObject.Instantiate (aPrefab) as GameObject;

        //-- 設定父子物件
        Puzzle.Self.mUI.AddChild(mComboObj.gameObject);
        mComboObj.transform.parent	= Puzzle.Self.mUI.transform;

        //-- 取得物件內元件
        mComboNumStr		= mComboObj.FindChild("Num_2/Word").gameObject.GetComponent<UILabel>();
        mComboPerStr		= mComboObj.FindChild("Num_1/Word").gameObject.GetComponent<UILabel>();
        mComboNumAni			= mComboObj.FindChild("Num_2").animation;
        mComboPerAni			= mComboObj.FindChild("Num_1").animation;
        // Once makes each Play below run a single time and stop instead of looping.
        mComboNumAni.wrapMode	= WrapMode.Once;
        mComboPerAni.wrapMode	= WrapMode.Once;

        mComboObj.gameObject.SetActive(false);



        //-- 載入物件
        aPrefab = Resources.Load("Puzzle/ComboCenter") as GameObject;
        mComboHintObj = GameObject.Instantiate (aPrefab) as GameObject;

        //-- 設定父子物件
        Puzzle.Self.mUI.AddChild(mComboHintObj.gameObject);
        mComboHintObj.transform.parent		= Puzzle.Self.mUI.transform;

        //-- 取得物件內元件
        mComboHintPic		= mComboHintObj.FindChild("Word/Word").gameObject.GetComponent<UISprite>();
        mComboHintObj.gameObject.SetActive(false);



        //-- 設定語系路徑
        string _Path = "Puzzle/Language/";
        // HK shares the TW folder, MA shares SC, and any unlisted code falls back to TW.
        switch (CSystem.cLanguage)
        {
            case "TW":  _Path += "TW"; break;
            case "HK":  _Path += "TW"; break;
            case "SC":  _Path += "SC"; break;
            case "MA":  _Path += "SC"; break;
            case "EN":  _Path += "EN"; break;
            case "TAI": _Path += "TAI"; break;
            case "KR":  _Path += "KR"; break;
            case "ID":  _Path += "ID"; break;
            default:    _Path += "TW"; break;
        }

        // A memory level of 1 loads the HD hint atlas; every other level loads the standard one.
        if (MGameSys.Self.mMemoryLevel == 1)
        { 
            mComboHintPic.atlas = ((GameObject) Resources.Load(_Path + "/ComboLanguage_HD", typeof(GameObject))).transform.GetComponent<UIAtlas>();
        }
        else { 
            mComboHintPic.atlas = ((GameObject) Resources.Load(_Path + "/ComboLanguage", typeof(GameObject))).transform.GetComponent<UIAtlas>();
        }
    }

	/// <summary>
	/// Sets the total combo.
	/// </summary>
	/// <param name="iComboNum">i combo number.</param>
    public void SetComboNum(int iComboNum)
	{
	     //-- sec.錯誤判斷
        if (iComboNum == 0 || iComboNum > PuzzleConst.MaxCombo)
        {
            // Clearing the stored count lets the next valid value pass the rise check below, even
            // if it is small.
            mComboNum = 0;
            mComboObj.gameObject.SetActive(false);
            return;
        }

        // The counter is shown before the rise check, so a lower or equal count keeps it visible
        // with the old number and no new animation; e.g. with 5 stored, a call with 3 leaves "5"
        // on screen.
        mComboObj.gameObject.SetActive(true);

		//-- sec.疊加判斷
        if (iComboNum <= mComboNum) { return; }
        mComboNum			= iComboNum;           

        //-- sec.記數表
        mComboNumStr.text	= iComboNum.ToString();

        //-- sec.播動畫
        mComboNumAni.Play("ComboNum_2", PlayMode.StopAll);

        //sec.依照Combo數值 設置Combo長條數與動畫
        SetComboPer(iComboNum);   
    }

	/// <summary>
	/// Sets the combo per.
	/// </summary>
    private void SetComboPer(int iComboNum)
    {
        //-- sec.依照Combo數值 設置Combo長條內容
        mComboPer = iComboNum * 25;
        // Each combo adds 25 percent, so a count of 4 shows "+100%".
        mComboPerStr.text	= "+" + mComboPer.ToString() + "%";

        //sec.依照Combo數值 設置Combo長條內容
        mComboPerAni.Play("ComboNum_1", PlayMode.StopAll);
    }
	
	/// <summary>
	/// Sets the combo hint.
	/// </summary>
	/// <returns>The combo hint.</returns>
	/// <param name="iComboNum">i combo number.</param>
	public IEnumerator SetComboHint(int iComboNum)
	{
        //-- sec.設為空白區
        mComboHintPic.spriteName = string.Empty;
           
        //-- sec.錯誤判斷
        if (iComboNum == 0)
        {
            // Zero means use the last count set by SetComboNum; if that is also zero the hint
            // stays hidden and nothing waits.
            iComboNum = mComboNum;
        }
        
        if (iComboNum != 0)
        {
            // Ranks by count: 5–6 give word 1, 7–8 word 2, 9–10 word 3, 11 word 4, 12–20 word 5,
            // 21 and up word 6; below 5 the hint is hidden at once, yet the 1.75 second wait still
            // runs before the final hide.
            mComboHintObj.gameObject.SetActive(true);

            //-- sec.設定貼圖內容
            if (iComboNum >= 21) { mComboHintPic.spriteName = "ComboLvWord_6"; }
            
            else if (iComboNum >= 12) { mComboHintPic.spriteName = "ComboLvWord_5"; }           
            
            else if (iComboNum >= 11) { mComboHintPic.spriteName = "ComboLvWord_4"; }            
            
            else if (iComboNum >= 9) { mComboHintPic.spriteName = "ComboLvWord_3"; }            
            
            else if (iComboNum >= 7) { mComboHintPic.spriteName = "ComboLvWord_2"; }           

            else if (iComboNum >= 5) { mComboHintPic.spriteName = "ComboLvWord_1"; }
            
            else { mComboHintObj.gameObject.SetActive(false); }

            //-- sec.等待
            yield return new WaitForSeconds(1.75f);            

            //-- sec.關閉顯示
            mComboHintObj.gameObject.SetActive(false);
        }
        else
        {
            mComboHintObj.gameObject.SetActive(false);
        }
    }
}

/*
 * Builds display cards for monsters, equipment and skills by cloning one hidden master card,
 * filling its sprites and labels, and then fading the labels and card backs it has registered.
 * Init creates the single instance Self and loads two bundles in order: the frame bundle builds
 * the master card, then the font bundle adds label children to that same object. Each public Set
 * call removes any earlier card under the target and hands off to SetPic, which loads a picture
 * atlas, clones the master, dresses the clone and adds its labels to the fade lists. Update, run
 * once per frame from outside, prunes destroyed entries and animates those lists, while
 * FreeWeaponPic and Free release what was loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 展示用戰士圖片產生器
/// </summary>
public class TSoldierPicManager
{
	/// <summary>
	/// Assigned only by Init and cleared only by Free; FreeWeaponPic reads Self.mWeaponList
	/// directly, so it needs Init to have run first.
	/// </summary>
	public static TSoldierPicManager Self ;
   	// --------------------------------------- 圖片資料 
    private GameObject        mSoldierObj   ;
	/// <summary>
	/// Indexed directly by the element value iEme in SetPic; with eight entries, iEme must be 0 to
	/// 7. SetPic uses this plain set unless iMark.Is(1) and iCardFlag are both true, in which case
	/// it uses the Pro set below.
	/// </summary>
	private string[]          mFrameEMEAy   = new string[]{"FrameSilver", "FrameGreen", "FrameFire", "FrameWater", "FrameDark", "FrameLight", "FrameHeart", "FrameSilver"};
	private string[]          mFrameEMEProAy= new string[]{"FrameSilverPro", "FrameGreenPro", "FrameFirePro", "FrameWaterPro", "FrameDarkPro", "FrameLightPro", "FrameHeartPro", "FrameSilverPro"};
	/// <summary>
	/// Also indexed by iEme, but only in the Pro branch of SetPic, where it picks the sprite for
	/// the visible card back.
	/// </summary>
	private string[]		  mCardAy		= new string[]{"WhiteFrame_3", "CardBg_Green", "CardBg_Red", "CardBg_Blue", "CardBg_Dark", "CardBg_Light", "CardBg_Silver", 
															"CardBg_Green", "CardBg_Red", "CardBg_Blue", "CardBg_Dark", "CardBg_Light", "CardBg_Silver"};
	/// <summary>
	/// These two fields carry one request at a time from SetPic into the LoadPicFinishData
	/// callback: SetPic stores the name, the callback stores the atlas, and SetPic reads the atlas
	/// and then clears it.
	/// </summary>
	private string            mTempPicName  ;
	private UIAtlas           mTempAltas    ;

	// --------------------------------------- 武器Bdnt記錄
	private List<string>	  mWeaponList   ;
	private List<string>	  mSkillList	;

	// --------------------------------------- 資料
	private List<UILabel>     mStateList    ;
	private List<UILabel>     mStranthList  ;
	private List<UILabel>     mBonusList	;
	private List<UISprite>    mFCardList	;
	private List<UILabel>	  mLVList		;
	/// <summary>
	/// Nothing in this class adds to these public lists; UpdateInfo fades whatever has been put in
	/// them, in step with the strength and bonus labels.
	/// </summary>
	public List<UILabel>	  mExtendList	;
	public List<UILabel>	  mSpiritList	;


	// --------------------------------------- 動畫讓UI閃動
	private float			  mStateTimer	;
	/// <summary>
	/// mStateTimer advances by this rate per second and wraps at 2, so at the default 0.5 one full
	/// fade cycle of the USE labels takes 2 / 0.5 = 4 seconds.
	/// </summary>
	public float			  mStateFlashTime = 0.5f;
	/// <summary>
	/// Starts at 2 radians, so the first card-back alpha is (sin 2 + 1) / 2, about 0.95.
	/// </summary>
	private float			  mFCardAlpha	= 2;
	/// <summary>
	/// Starting at PI makes cos equal -1, so lAlpha begins at 0. mInfoTimer starts at exactly 2PI,
	/// so on the very first frame it passes 2PI and mInfoState flips from 0 to 1.
	/// </summary>
	private float			  mInfoAlpha	= Mathf.PI;
	private float			  mInfoTimer	= Mathf.PI * 2;
	private int				  mInfoState	;
	private float			  mExtendAlpha	= Mathf.PI;
	private float			  mExtendTimer	= Mathf.PI * 2;
	private int				  mExtendState	;

    /// <summary>
    /// The lists are created up front so that SetPic and Update can use them before any asset has
    /// finished loading.
    /// </summary>
    public TSoldierPicManager()
    {
		mWeaponList = new List<string>() ;
		mSkillList 	= new List<string>() ;
        mStateList  = new List<UILabel>() ;
        mStranthList= new List<UILabel>() ;
        mFCardList  = new List<UISprite>() ;
        mLVList     = new List<UILabel>() ;
		mBonusList	= new List<UILabel>() ;
		mExtendList = new List<UILabel>() ;
		mSpiritList = new List<UILabel>();
    }
	//被呼叫受class GSoldierPic.cs統一管理
    public void Update()
    {
		// Pruning runs first, so the fade loops below mostly see live labels. Unity objects that
		// have been destroyed compare equal to null, and those are what get removed here.
		ClearListForNull() ;
		UpdateState() ;
		UpdateFCard() ;
		UpdateInfo() ;
	}
	/// <summary>
	/// 狀態閃爍特效
	/// </summary>
	private void UpdateState()
	{
		// Worked through: at a timer of 0, cos 0 = 1 gives alpha 1; at 0.5 it gives 0.5; at 1, cos
		// PI = -1 gives 0. The timer then wraps at 2 and the fade repeats.
		mStateTimer += Time.deltaTime * mStateFlashTime;
		//轉回餘弦公式
		if(mStateTimer >= 2.0f)
		{
			// Subtracting 2 instead of resetting to 0 keeps the overshoot from a long frame, so
			// the phase does not drift.
			mStateTimer -= 2.0f;
		}
		//讓外框進行圓周運動
		float lMarkA = ( Mathf.Cos( mStateTimer * Mathf.PI ) + 1.0f ) * 0.5f;
		for(int i=0;i<mStateList.Count;i++)
		{
			//判斷右方UILabel是否存在與啟動
			if(mStateList[i]!=null &&
				mStateList[i].gameObject.activeSelf)
			{
				mStateList[i].alpha = lMarkA;
			}
		}
    }
	/// <summary>
	/// 讓conut閃動
	/// </summary>
	private void UpdateInfo() 
	{
		// Both counters rise at 3 radians per second, so each state lasts 2PI / 3, about 2.09
		// seconds. Their difference stays PI (mod 2PI), so every phase starts and ends with lAlpha
		// at 0 and peaks at 4 halfway through, since cos * 2 + 2 spans 0 to 4.
		mInfoAlpha += Time.deltaTime * 3 ;
		float lAlpha = Mathf.Cos(mInfoAlpha) * 2 + 2;
		mInfoTimer += Time.deltaTime * 3 ;
		if(mInfoTimer > Mathf.PI * 2)
		{
			mInfoTimer -= Mathf.PI * 2 ;

			mInfoState ++;
			if(mInfoState > 1)
				mInfoState = 0;
		}
		// State 0 fades the strength and extend labels and holds the bonus and spirit labels at 0.
		// State 1 swaps the two groups, so the two sets take turns in the same label spot.
		switch(mInfoState)
		{
			// info  +滾動字
			case 0:
				for (int i = 0; i < mStranthList.Count; i++) 
				{
					//強化
					if(mStranthList[i] != null &&
						mStranthList[i].gameObject.activeSelf)
						mStranthList[i].alpha = lAlpha;
				}
				for (int j = 0; j < mExtendList.Count; j++) 
				{
					//+x /spirit
					if(mExtendList[j] != null &&
						mExtendList[j].gameObject.activeSelf)
						mExtendList[j].alpha = lAlpha;
				}
				for(int j=0;j<mBonusList.Count;j++)
				{
					if(mBonusList[j] != null &&
						mBonusList[j].gameObject.activeSelf)
						mBonusList[j].alpha = 0;
				}
				for (int k = 0; k < mSpiritList.Count; k++) 
				{
					if(mSpiritList[k] != null &&	
						mSpiritList[k].gameObject.activeSelf)
						mSpiritList[k].alpha = 0;
				}
					break;
			// 滾動字 + ex/LV
			case 1:
				for (int a = 0; a < mStranthList.Count; a++) 
				{
					//強化
					if(mStranthList[a] != null &&
						mStranthList[a].gameObject.activeSelf)
						mStranthList[a].alpha = 0;
				}
				
				for (int a= 0; a < mExtendList.Count; a++) 
				{
					//+x /spirit
					if(mExtendList[a] != null &&
						mExtendList[a].gameObject.activeSelf)
						mExtendList[a].alpha = 0;
				}
				for(int j=0;j<mBonusList.Count;j++)
				{
					if(mBonusList[j] != null &&
						mBonusList[j].gameObject.activeSelf)
						mBonusList[j].alpha = lAlpha;
				}
				for (int k = 0; k < mSpiritList.Count; k++) 
				{
					if(mSpiritList[k] != null &&	
						mSpiritList[k].gameObject.activeSelf)
						mSpiritList[k].alpha = lAlpha;
				}
					break;
		}
	}
	//目前未使用
	private void UpdateExntend() 
	{
		// Uses the same two-phase scheme as UpdateInfo but at 2 radians per second, so each phase
		// lasts PI seconds, about 3.14 s. Phase 0 fades the extend labels and phase 1 fades the
		// spirit labels.
		mExtendAlpha += Time.deltaTime * 2 ;
		float lAlpha = Mathf.Cos(mExtendAlpha) * 2 + 2;
		mExtendTimer += Time.deltaTime * 2 ;
		if(mExtendTimer > Mathf.PI * 2)
		{
			mExtendTimer -= Mathf.PI * 2 ;

			mExtendState ++;
			if(mExtendState > 1)
				mExtendState = 0;
		}
		switch(mExtendState)
		{
			//動畫先出Extend然後再出SpiritAy
			case 0:
				for (int j = 0; j < mExtendList.Count; j++) 
				{
					//+x /spirit
					if(mExtendList[j] != null &&
						mExtendList[j].gameObject.activeSelf)
						mExtendList[j].alpha = lAlpha;
				}
				// The lists are paired by index. Where the spirit label at index k is missing or
				// inactive, the extend label at that same index is pinned to alpha 1 instead of
				// fading.
				for (int k = 0; k < mSpiritList.Count; k++) 
				{
					if(mSpiritList[k] != null)
					{
						if(mSpiritList[k].gameObject.activeSelf)
							mSpiritList[k].alpha = 0;
						else if(k < mExtendList.Count && mExtendList[k] != null && mExtendList[k].gameObject.activeSelf)
							mExtendList[k].alpha = 1;
					}
					else if(k < mExtendList.Count && mExtendList[k] != null && mExtendList[k].gameObject.activeSelf)
						mExtendList[k].alpha = 1;
				}
			break;
			case 1:
				for (int k = 0; k < mSpiritList.Count; k++) 
				{
					if(mSpiritList[k] != null &&
						mSpiritList[k].gameObject.activeSelf)
						mSpiritList[k].alpha = lAlpha;	
				}
				break;
		}
	}
	/// <summary>
	/// 更新card
	/// </summary>
	private void UpdateFCard() 
	{
		//調整方向 == 原本是減變成加
		mFCardAlpha += Time.deltaTime * 2 ;
		// sin gives a range of -1 to 1, which maps to an alpha of 0 to 1. At 2 radians per second
		// one cycle takes PI seconds, and every registered card back shares the same phase.
		float lAlpha = (Mathf.Sin(mFCardAlpha) + 1) / 2;
		for(int i=0;i<mFCardList.Count;i++)
		{
			if(mFCardList[i]!=null &&
				mFCardList[i].gameObject.activeSelf)
			{
				mFCardList[i].alpha = lAlpha;
			}
		}
    }
	/// <summary>
	/// 清除list為空的物件
	/// </summary>
	private void ClearListForNull() 
	{
		// Stepping the index back after RemoveAt rechecks the element that slid into the slot. For
		// example, [a, null, null, b] loses both nulls instead of skipping the second one.
		for (int k = 0; k < mStateList.Count; k++) 
		{
			if(mStateList[k] == null)
			{
				mStateList.RemoveAt(k);
				k--;
			}
		}
		for (int i = 0; i < mLVList.Count; i++) 
		{
			if(mLVList[i] == null)
			{
				mLVList.RemoveAt(i);
				i--;
			}
		}
		for (int j = 0; j < mStranthList.Count; j++) 
		{
			if(mStranthList[j] == null)
			{
				mStranthList.RemoveAt(j);
				j--;
			}
		}
		for (int l = 0; l < mFCardList.Count; l++) 
		{
			if(mFCardList[l] == null)
			{
				mFCardList.RemoveAt(l);
				l--;
			}
		}
		for (int m = 0; m < mBonusList.Count; m++) 
		{
			if(mBonusList[m] == null)
			{
				mBonusList.RemoveAt(m);
				m--;
			}
		}
		for (int n = 0; n < mExtendList.Count; n++) 
		{
			if(mExtendList[n] == null)
			{
				mExtendList.RemoveAt(n);
				n--;
			}
		}
		for (int o = 0; o < mSpiritList.Count; o++) 
		{
			if(mSpiritList[o] == null)
			{
				mSpiritList.RemoveAt(o);
				o--;
			}
		}
    }
	/// <summary>
	/// 創建圖片工具
	/// </summary>
	/// <returns>The init.</returns>
	static public IEnumerator Init()
	{
        // If Self already exists, Init stops at this point, so calling it again does not rebuild
        // the master card. Self is assigned before the loads start.
        yield return true;
		//1.重複創建跳掉
		if(Self != null)
			yield break;

		//2.產生此物件
		Self = new TSoldierPicManager() ;
		//3.開始設定需要的基底
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SoldierFrame_2, Self.LoadSoldierFinishData)) ;

		// The font bundle must load second, because LoadTextFinishData attaches its labels to
		// mSoldierObj, which the frame callback has just built.
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Msihbd_SharingAllPic_32_7, Self.LoadTextFinishData)) ;
	}
	static public IEnumerator Free()
	{
		// Does nothing if Init never ran. Cards that were already cloned stay in place; only the
		// master card is destroyed.
		if(Self == null)
			yield break;
        yield return true;
		GameObject.Destroy(Self.mSoldierObj.gameObject);	
		Self = null;
	}
	//讀取圖片
	private IEnumerator LoadSoldierFinishData(Object[] iBundle)
	{
		yield return true;
		
		// 這個mSoldierObj用來記錄底圖
		mSoldierObj= Extension.Build(iBundle, "SoldierFrame_2", "SoldierFrame_1") ;
        // The master is parked far from the origin. AddChild below then reparents it under
        // Anchor2D, and it ends up inactive anyway.
        mSoldierObj.transform.position = new Vector3(1000, 1000, 1000);

		// The atlases are plugged back before the child sprites below are looked up and changed.
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(mSoldierObj)) ;
		// 只顯示主要的框架
		Extension.FindChild(mSoldierObj, "Frame2").gameObject.SetActive(false) ;
		Extension.FindChild(mSoldierObj, "Frame3").gameObject.SetActive(false) ;
		Extension.FindChild(mSoldierObj, "Light").gameObject.SetActive(false) ;
		Extension.FindChild(mSoldierObj, "SKill").gameObject.SetActive(false) ;
		Extension.FindChild(mSoldierObj, "Giddy").gameObject.SetActive(false) ;
		Extension.AddChild(MGameSys.Self.Anchor2D, mSoldierObj.gameObject) ;
		Extension.LocalScale(mSoldierObj,Vector3.one) ;
		UISprite temp_CardBlack = Extension.GetComponent<UISprite>( mSoldierObj,"BlackBg");
		// The master's BlackBg sprite is set once here, and every clone inherits it.
		temp_CardBlack.spriteName = "WhiteFrame_3";
		// The master card is only cloned for the cards shown, never shown itself.
		mSoldierObj.SetActive(false);
	}
	/// <summary>
	/// 創建LV
	/// </summary>
	/// <returns>The finish data.</returns>
	private IEnumerator LoadTextFinishData(Object[] iBundle)
	{
		// Every clone carries the labels added here. SetPic finds them by the names LV, Strenth,
		// Bonus, USE and Star_Text, so renaming one breaks those lookups. All of the labels share
		// the one font.
		yield return true;
		// 創建 LV數據
		UILabel lLV = new GameObject("LV").AddComponent<UILabel>();
		GameObject lObj = Extension.Load(iBundle, "Msjhbd_SharingAllPic_32_7", typeof(GameObject)) as GameObject;
		lLV.font = lObj.GetComponent<UIFont>();
		Extension.AddChild(mSoldierObj.gameObject, lLV.gameObject) ;
		Extension.LocalPostion(lLV, new Vector3(-7.690384f, -31.19086f, -74.30054f)) ;
		Extension.LocalScale(lLV, new Vector3(20, 30, 1)) ;
		// 強化
		lLV = new GameObject("Strenth").AddComponent<UILabel>();
		lLV.font = lObj.GetComponent<UIFont>();
		Extension.AddChild(mSoldierObj.gameObject, lLV.gameObject) ;
		Extension.LocalPostion(lLV, new Vector3(20, 34, -74.30054f)) ;
		Extension.LocalScale(lLV, new Vector3(30, 30, 1)) ;
		// 加成兒時
		lLV = new GameObject("Bonus").AddComponent<UILabel>();
		lLV.font = lObj.GetComponent<UIFont>();
		Extension.AddChild(mSoldierObj.gameObject, lLV.gameObject) ;
		Extension.LocalPostion(lLV, new Vector3(20, 34, -74.30054f)) ;
		Extension.LocalScale(lLV, new Vector3(30, 30, 1)) ;
		// 使用者
		lLV = new GameObject("USE").AddComponent<UILabel>();
		lLV.font = lObj.GetComponent<UIFont>();
		Extension.AddChild(mSoldierObj.gameObject, lLV.gameObject) ;
		Extension.LocalPostion(lLV, new Vector3(-8,0, -74.30054f)) ;
		Extension.LocalScale(lLV, new Vector3(30, 30, 1)) ;
		// USE starts inactive, and UpdateState changes only active labels, so it stays hidden
		// until something switches it on.
		lLV.gameObject.SetActive(false);
		// 加成提升  
		lLV = new GameObject("BonusUp").AddComponent<UILabel>();
		lLV.font 	= lObj.GetComponent<UIFont>();
		Extension.AddChild(mSoldierObj.gameObject, lLV.gameObject);
		Extension.LocalPostion(lLV, new Vector3(25,0, -74.30054f));
		Extension.LocalScale(lLV, new Vector3(60,60, 1)) ;
		lLV.gameObject.SetActive(false);

		//产生讯息 + x
		lLV = new GameObject("Info").AddComponent<UILabel>();
		lLV.font 	= lObj.GetComponent<UIFont>();
		Extension.AddChild(mSoldierObj.gameObject, lLV.gameObject);
		Extension.LocalPostion(lLV, new Vector3(25,0, -74.30054f));
		Extension.LocalScale(lLV, new Vector3(60,60, 1));
		lLV.gameObject.SetActive(false);

		//产生讯息 s城星
		lLV = new GameObject("Star_Text").AddComponent<UILabel>();
		lLV.font 	= lObj.GetComponent<UIFont>();
		Extension.AddChild(mSoldierObj.gameObject, lLV.gameObject);
		Extension.LocalPostion(lLV, new Vector3(25 ,0, -74.30054f));
		Extension.LocalScale(lLV, new Vector3(60,60, 1));
		lLV.gameObject.SetActive(false);
	}
	/// <summary>
	/// If the named object is missing, this logs the problem and leaves mTempAltas as it was.
	/// SetPic has cleared it after the previous card, so the new card's Soldier sprite gets a null
	/// atlas.
	/// </summary>
	private IEnumerator LoadPicFinishData(Object[] iBundle)
	{
		yield return true;
		
		GameObject lObj = Extension.Load(iBundle, this.mTempPicName, typeof(GameObject)) as GameObject ;
		if(lObj == null)
		{
			Debug.Log("LoadPicFinishData Error:" + mTempPicName);
			yield break;
		}
		//只取Atlas需要
		mTempAltas = lObj.GetComponent<UIAtlas>();
	}
	/// <summary>
	/// Equipment card: Status is passed as the element, IconName as the picture key and AKind as
	/// iFWP, with iItem true. In the item branch of SetPic, a nonzero AKind shows Frame2; for
	/// example, AKind 3 with Status 2 gives WeaponFrame_2 and WeaponSort_32.
	/// </summary>
	public IEnumerator SetEquipPic(GameObject iObj      , int  iID           , 
                                   bool       iCardFlag, bool iStar          , byte iLV         , byte iMark)
	{
		// Removing the earlier card first means repeated calls on the same target replace the card
		// instead of stacking a new one on top.
		if(iObj.transform.FindChild("SoldierFrame_1")!=null)
		{
			GameObject.Destroy(iObj.transform.FindChild("SoldierFrame_1").gameObject);
		}
		// An ID of 0 gives a blank placeholder card, with no data lookup and no bundle load.
		if(iID == 0)
		{
			SetNoPic(iObj);
			yield break ;
		}
		TFileEquipDataC lData = TEquip.Self.mData.FindData(iID);
		string lIconName = lData.IconName;
		
		yield return MGameSys.DoStartCoroutine(SetPic(iObj, lData.Status, lIconName, 
                                                            lData.StarLv, iCardFlag, 
                                                            iStar, iLV, 
                                                            0, 0, lData.AKind, 0, 
                                                            0, 0,
                                                            true, 1, 
                                                            0, 0, 
                                                            iMark, 0, 0)); 
	}
	/******** 原本的後面加上mMarkN的參數 **********/
	public IEnumerator SetMonterPic(GameObject iObj, int iID          , bool iCardFlag, bool iStar          , byte iLV)
	{
		// A shorter overload that passes 0 for weapon, sub weapon, FWP, marks and bonus, and
		// forwards to the full version.
		yield return MGameSys.DoStartCoroutine(SetMonterPic(iObj, iID, iCardFlag ,iStar ,   iLV,     (ushort)0,  (ushort)0 , 0     , 0         , 0      , 0      , 0));
	}
	///<time>2014-12-25</time>
	///<summary> 給戰士卡模型信心用的圖片</summary>
    public IEnumerator SetMonterPic(GameObject iObj, int iID          , bool iCardFlag, bool iStar          , byte iLV, byte iMark)
    {
		// Same as the overload above, but it keeps iMark, so a Pro frame can still be picked.
		yield return MGameSys.DoStartCoroutine(SetMonterPic(iObj, iID, iCardFlag ,iStar ,     iLV,      (ushort)0,      (ushort)0    , 0     , 0         , iMark  , 0      , 0));
	}
	/// <summary>
	/// Card flag and star are on, and the level is 0, so no LV, strength or bonus label is filled.
	/// </summary>
	public IEnumerator SetMonterPic(GameObject iObj ,int iID )
	{
		yield return MGameSys.Self.StartCoroutine(SetMonterPic(iObj, iID, true, true, 0));
	}
	public IEnumerator SetMonterPic(GameObject iObj ,int iID , ushort iEID, ushort iSubEID)
	{
		yield return MGameSys.Self.StartCoroutine(SetMonterPic(iObj, iID, true, true, 0, iEID, iSubEID, 0 ,0, 0 ,0, 0));
	}
	//顯示武將資料
	public IEnumerator SetMonterPic(GameObject iObj, int iID          , bool iCardFlag, bool iStar          , byte iLV, 
		                            ushort     iEID, ushort iSubEID, byte iFWP       , byte iEMK          , byte iMark , 
		                            byte iMark2    , int iBonus)
	{
		if(iObj.transform.FindChild("SoldierFrame_1")!=null)
		{
			GameObject.Destroy(iObj.transform.FindChild("SoldierFrame_1").gameObject);
		}
		if(iID == 0)
		{
			SetNoPic(iObj);
			yield break;
		}
		// The monster's EME picks the frame, WPP as text is the picture key, and NLLV, LLVR and
		// MLLV feed the level cap check in SetPic. GRP is passed as iGRP.
		TFileMonsterDataC lMonsterData = TFileMonster.Self.mMonster.FindData(iID) ;

		yield return MGameSys.DoStartCoroutine(SetPic(iObj                   , lMonsterData.EME  , lMonsterData.WPP.ToString() , lMonsterData.STAR, 
                                                            iCardFlag           , iStar             , iLV                         , iEID        , 
                                                            iSubEID             , iFWP              , iEMK                        , lMonsterData.NLLV, 
                                                            lMonsterData.GRP    , false             , 0                        , lMonsterData.LLVR ,
                                                            lMonsterData.MLLV   , iMark             , iMark2, iBonus));     
	}
	// 技能
	public IEnumerator SetSkillPic(GameObject iObj ,int iID)
	{
		if(iObj.transform.FindChild("SoldierFrame_1")!=null)
		{
			GameObject.Destroy(iObj.transform.FindChild("SoldierFrame_1").gameObject);
		}
		if(iID == 0)
		{
			SetNoPic(iObj);
			yield break;
		}
		// Skill card, with iKind 2. SetPic looks up "s" + ICN but draws the sprite named by ICN
		// alone; for example, ICN 12 is looked up as "s12" and drawn as "12". With element 0 and
		// no card flag, the frame is FrameSilver.
		TFileSkillDataC lSkillData = TFileSkill.Self.mSkill.FindData(iID) ;
		yield return MGameSys.DoStartCoroutine(SetPic(iObj, 0, 
                                                            lSkillData.ICN.ToString() ,  lSkillData.STAR,    false,          
                                                            true, 0 ,0, 0, 0, 
                                                            0, 0, 0, 
                                                            false, 2 , 0, 0, 0, 0, 0));
	}
	//------------------------------------------------------------------------------------------------------------------------------

	/// <summary>
	/// 這邊直接不使用GFUIResource裡面的東西，直接設置物件出來
	/// </summary>
	/// <returns>The pic.</returns>
	/// <param name="iObj">Object i.</param>
	/// <param name="iBdt">Object名稱.</param>
	/// <param name="iSTAR">is.</param>
	/// <param name="iCardFlag">If set to <c>true</c> i card flag.</param>
	/// <param name="iStar">If set to <c>true</c> i star.</param>
	/// <param name="iLV">I1.</param>
	/// <param name="iEID">Iid.</param>
	/// <param name="iSubEID">I sub EI.</param>
	private IEnumerator SetPic(GameObject iObj   , byte iEme       , string iBdt        , byte iSTAR     , 
                               bool       iCardFlag, bool iStar      , byte iLV        , ushort iEID    , 
		                       ushort     iSubEID  , byte iFWP       , byte iEMK       , byte iNLLV    , 
                               byte       iGRP     , bool iItem      , int iKind       , byte iLLVR    , 
                               byte       iMLLV    , byte iMark      , byte iMark2     , int iBonus)
	{
		//超堂技能的狀況是用另外的icon
		string aPicName = string.Empty;
		if(iKind == 2)
		{
			aPicName = iBdt;
			iBdt = "s" + iBdt;
		}
		// When the key is missing, the target gets a blank card and no bundle is requested.
		if(!TArtMonsterPic.Self.mDataAy.ContainsKey(iBdt))
		{
			SetNoPic(iObj);
			Debug.LogWarning("沒有這個體型資料:" + iBdt);
			yield break;
		}
		mTempPicName = TArtMonsterPic.Self.mDataAy[iBdt].SoldierPic;
		BundleInfoType lBundleType = new BundleInfoType(mTempPicName, 1);
		//武器需要另外存，這樣當場景移除時，才會知道需要手動移除武器圖集
		if(lBundleType.Name.StartsWith("ToolPic")&&
			MGameSys.Self.mMemoryLevel == 0)
		{
			// Recording the name here lets FreeWeaponPic release the atlas bundle by hand later.
			mWeaponList.Add(lBundleType.Name);
		}
		if(lBundleType.Name.StartsWith("SkillPic")&&
			MGameSys.Self.mMemoryLevel == 0)
		{
			mSkillList.Add(lBundleType.Name);
		}
		// The callback runs on Self. When it finishes, mTempAltas holds the atlas for this card.
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(lBundleType, Self.LoadPicFinishData)) ;
		// Each clone's USE label is registered for fading, whatever kind of card it is.
		GameObject lObj = GBuild.BuildGameObject(mSoldierObj) ;
		lObj.SetActive(true);

		UILabel lUSE = Extension.GetComponent<UILabel>( lObj,"USE");
		mStateList.Add(lUSE);
		lObj.name = mSoldierObj.name;

		Extension.AddChild(iObj, lObj);
		lObj.transform.localPosition = Vector3.zero;
		Extension.LocalScale(lObj, Vector3.one);
		// In NGUI a widget is drawn by its nearest UIPanel, so removing the clone's panel lets the
		// target hierarchy's panel draw it instead.
		GameObject.Destroy(lObj.GetComponent<UIPanel>());

		if(!iItem)
		{
			/***********多了限定類***************/
			if(iMark2.Is(2))
			{
				//武器物件
				if(iEID != 0)
				{
					// Frame2 shows the main weapon. The sort sprite joins AKind and Status; for
					// example, AKind 1 with Status 3 gives WeaponSort_13.
					Extension.FindChild(lObj , "Frame2").gameObject.SetActive(true);				

					TFileEquipDataC lData = TEquip.Self.mData.FindData(iEID) ;

					UISprite lWeaponFrame = Extension.GetComponent<UISprite>(lObj, "Frame2/WeaponFrame") ;
					lWeaponFrame .spriteName = "WeaponFrame_0_1" ;

					UISprite lWeaponSort = Extension.GetComponent<UISprite>(lObj, "Frame2/WeaponSort") ;
					lWeaponSort.spriteName = ("WeaponSort_" + lData.AKind + "" + lData.Status);
				}
				//萬靈藥水的物件
				//==FWP是他的屬性 
				//==DarkCrystal是120
				else if(iFWP != 0)
				{
					Extension.FindChild(lObj , "Frame2").gameObject.SetActive(true);
					UISprite lWeaponFrame = Extension.GetComponent<UISprite>(lObj, "Frame2/WeaponFrame") ;
					lWeaponFrame .spriteName = "WeaponFrame_0_1" ;
					// 配色
					UISprite lWeaponSort = Extension.GetComponent<UISprite>(lObj, "Frame2/WeaponSort") ;
					// For example, an iFWP of 4 gives WeaponSort_40.
					if(iFWP == 255)
						lWeaponSort.spriteName = "WeaponSort_2550";
					else
						lWeaponSort.spriteName = "WeaponSort_" + iFWP + "0";
				}
                //副武器(弓箭手的箭筒)
				if(iSubEID != 0)
				{
					Extension.FindChild(lObj , "Frame3").gameObject.SetActive(true);
					TFileEquipDataC lSubData = TEquip.Self.mData.FindData(iSubEID) ;
					UISprite lSubWeaponFrame = Extension.GetComponent<UISprite>(lObj, "Frame3/WeaponFrame") ;
					lSubWeaponFrame.spriteName = "WeaponFrame_0_1" ;

					UISprite lSubWeaponSort = Extension.GetComponent<UISprite>(lObj, "Frame3/WeaponSort") ;
					lSubWeaponSort.spriteName = ("WeaponSort_" + lSubData.AKind + "" + lSubData.Status);
				}
                //萬靈藥水的物件
				//==FWP是他的屬性 
				//==DarkCrystal是120
				else if(iFWP != 0)
				{
					Extension.FindChild(lObj , "Frame3").gameObject.SetActive(true);
					UISprite lWeaponFrame = Extension.GetComponent<UISprite>(lObj, "Frame3/WeaponFrame") ;
					lWeaponFrame .spriteName = "WeaponFrame_0_1" ;
					// 配色
					UISprite lWeaponSort = Extension.GetComponent<UISprite>(lObj, "Frame3/WeaponSort") ;
					if(iFWP == 255)
						lWeaponSort.spriteName = "WeaponSort_2550";
					else
						lWeaponSort.spriteName = "WeaponSort_" + iFWP + "0";
				}
			}
			//任務武器
			else
			{
				// Zeroing iSubEID on this path means Frame3 is never turned on here.
				iSubEID = 0;
				//武器物件
				if(iEID != 0)
				{
					Extension.FindChild(lObj , "Frame2").gameObject.SetActive(true);
					
					TFileEquipDataC lData = TEquip.Self.mData.FindData(iEID) ;
					
					UISprite lWeaponFrame = Extension.GetComponent<UISprite>(lObj, "Frame2/WeaponFrame") ;
					//配色
					lWeaponFrame .spriteName = "WeaponFrame_" + lData.Status ;
					
					UISprite lWeaponSort = Extension.GetComponent<UISprite>(lObj, "Frame2/WeaponSort") ;
					lWeaponSort.spriteName = ("WeaponSort_" + lData.AKind + "" + lData.Status);
				}
				else
				{
					//萬靈藥水的物件
					//==FWP是他的屬性 
					//==DarkCrystal是120
					if(iFWP != 0)
					{
						Extension.FindChild(lObj , "Frame2").gameObject.SetActive(true);
						UISprite lWeaponFrame = Extension.GetComponent<UISprite>(lObj, "Frame2/WeaponFrame") ;
						lWeaponFrame .spriteName = "WeaponFrame_0" ;
						// 配色
						UISprite lWeaponSort = Extension.GetComponent<UISprite>(lObj, "Frame2/WeaponSort") ;
						if(iFWP == 255)
							lWeaponSort.spriteName = "WeaponSort_2550";
						else
							lWeaponSort.spriteName = "WeaponSort_" + iFWP + "0";
					}
					// This check runs after the iFWP block, so when both apply, the GRP sprites
					// overwrite it. For example, an iGRP of 6 gives WeaponFrame_7 and
					// WeaponSort_160.
					if	   (iGRP >= 5 && iGRP <= 8)
					{
						Extension.FindChild(lObj , "Frame2").gameObject.SetActive(true);
						UISprite lWeaponFrame = Extension.GetComponent<UISprite>(lObj, "Frame2/WeaponFrame") ;
						lWeaponFrame.spriteName = "WeaponFrame_7";
						UISprite lWeaponSort = Extension.GetComponent<UISprite>(lObj, "Frame2/WeaponSort") ;
						lWeaponSort.spriteName = "WeaponSort_1" + iGRP + "0";
					}
				}
			}
		}
		else
		{
			if(iItem)
			{
				if(iFWP != 0)
				{
					Extension.FindChild(lObj , "Frame2").gameObject.SetActive(true);
					UISprite lWeaponFrame = Extension.GetComponent<UISprite>(lObj, "Frame2/WeaponFrame") ;
					lWeaponFrame .spriteName = "WeaponFrame_" + iEme ;
					// 配色
					UISprite lWeaponSort = Extension.GetComponent<UISprite>(lObj, "Frame2/WeaponSort") ;

					// The name joins iFWP and iEme; for example, iFWP 3 with iEme 1 gives
					// WeaponSort_31.
					lWeaponSort.spriteName = "WeaponSort_" + iFWP + iEme;
				}
			}
		}
		
		
		// 卡片物件
		// 有Card但不是100/100
		UISprite lCard = Extension.GetComponent<UISprite>(lObj, "CardBg") ;
		//目前如果100%則直接顯示美化過得卡牌
		if(iMark.Is(1) && iCardFlag)
		{
			//戰士圖片卡
			UISprite lFrame = Extension.GetComponent<UISprite>(lObj, "Frame") ;
			// Only a Pro card shows its card back and adds it to mFCardList for UpdateFCard to
			// fade. The plain branch hides the card back instead.
			lFrame .spriteName = mFrameEMEProAy[iEme] ;
			lCard .spriteName = mCardAy[ iEme];
			mFCardList.Add(lCard);
			lCard.gameObject.SetActive(true) ;
		}
		else
		{
			UISprite lFrame = Extension.GetComponent<UISprite>(lObj, "Frame") ;
			lFrame .spriteName = mFrameEMEAy[iEme] ;
			lCard .gameObject.SetActive(false) ;

		}
		//戰士物件
		UISprite lSoldier = Extension.GetComponent<UISprite>(lObj, "Soldier") ;
		lSoldier.atlas = mTempAltas;
		// Cleared here so that a later card whose load fails does not reuse this atlas.
		mTempAltas = null; 
		lSoldier.spriteName = iBdt ;
		// For skills, the atlas lookup used the prefixed key, but the sprite itself is the
		// unprefixed name saved in aPicName.
		if(iKind == 2)
		{
			lSoldier.spriteName = aPicName;
		}
		//星星部分
		UISprite lStar    = Extension.GetComponent<UISprite>(lObj, "Star_New") ;
		UILabel lStarNum  = Extension.GetComponent<UILabel>(lObj, "Star_Text");
		Extension.LocalPostion(lStar, new Vector3(42.48319f, 63.42523f, -90.06836f));
		//星數設置，得到數實際轉星 海量需要不轉   但是所有螢幕需要
		//****** 2015-01-06 通通的美術標準改成一樣轉版
		if(!iStar)
		{
			// With stars off, both the star icon and its number are hidden. With stars on, the
			// number is shown in yellow at a fixed offset.
			lStar.gameObject.SetActive(false);
			lStarNum.gameObject.SetActive(false);
		}
		else
		{
			lStarNum.gameObject.SetActive(true);
			Extension.LocalScale(lStarNum, new Vector3(30, 30, 1));
			if(iKind == 2)
			{
				lStarNum.text = iSTAR.ToString();
				lStarNum.color = Color.yellow;
			}
			else
			{
				lStarNum.text = iSTAR.ToString();
				lStarNum.color = Color.yellow;
			}
			//偏移調正完成
			Extension.LocalPostion(lStarNum, new Vector3(18, 50, -80.93163f));
		}
		UILabel lLVLabel = Extension.GetComponent<UILabel>(lObj, "LV") ;
		UILabel lStrenth = Extension.GetComponent<UILabel>(lObj, "Strenth") ;
		UILabel lBonus	 = Extension.GetComponent<UILabel>(lObj, "Bonus");

		// 等級顯示
		if(iLV != 0)
		{
			//arr轉換成int
			int lMarkCount = 0;
			// Counts how many of bits 0 through 7 iEMK.Is reports; for example, three set marks
			// give a lMarkCount of 3.
			for(int i = 0; i < 8; i++)
			{
				if(iEMK.Is(i))
				{
					lMarkCount++;
				}
			}
            // Worked through: NLLV 50, two marks, LLVR 10 and MLLV 99 give min(70, 99) = 70, so
            // level 70 shows MAX and level 69 shows LV69. With every cap at 0, as for equipment,
            // MaxLv is 0 and never equals a nonzero iLV.
            int MaxLv = Mathf.Min(iNLLV + lMarkCount * iLLVR, iMLLV);
			//小於100滿等的話 顯示MAX
			//是否滿等了q
			{
				lLVLabel.text = "LV"+iLV;
				if(MaxLv == iLV)
				{
					lLVLabel.text = "MAX";
				}
			}
			lLVLabel.color= new Color(1f ,1f ,0f);
			
			// 位置要推前
			Extension.LocalPostion(lLVLabel,new Vector3(-7.690384f, -31.19086f, -76.11169f));


			if(!iItem)
			{
				//強化部分
				lStrenth.color = Color.green;
				// The strength label shows the mark count, for example "+3".
				lStrenth.text = "+"+lMarkCount;
				mStranthList.Add(lStrenth);
				// Starting at alpha 0 lets UpdateInfo fade the label in, rather than having it
				// flash on at full opacity first.
				lStrenth.alpha = 0;//新加入預設是1 我要一轉回來的初始設定是0 不然是用動畫去跑的所以會有跳動的情形
				//@加成
				
				lBonus.color = new Color(0f, 191f / 255f, 1f);
				// Shows the bonus, for example "@25". Like the strength label, it starts at 0 and
				// is then faded by UpdateInfo.
				lBonus.text = "@" + iBonus.ToString()  ;
				mBonusList.Add(lBonus);
				lBonus.alpha = 0;
			}
		}

		// The Lock child is hidden on every finished card.
		Extension.FindChild(lObj, "Lock").gameObject.SetActive(false) ;
	}
	//  -------------------
	// 特效設置
	// -------------------
	//設置卡牌閃動
	private void SetCardBling(GameObject iObj,float iDelay)
	{
		// A ping-pong alpha tween from -0.6 to 1 over 1.6 seconds, started after iDelay.
		TweenAlpha lTamp = iObj.AddComponent<TweenAlpha>() ;
		lTamp.style = UITweener.Style.PingPong ;
		lTamp.duration = 1.6f ;
		lTamp.from = -0.6f ;
		lTamp.to = 1 ;
		lTamp.delay = iDelay ;
	}
	private void SetCardBlingKind(GameObject iObj,float iAll,float iKind)
	{
		TweenAlpha lTamp = iObj.AddComponent<TweenAlpha>() ;
		lTamp.style = UITweener.Style.PingPong ;
		lTamp.duration = iAll ;
		// Worked through: iAll 1.6 gives from = -0.6 - 1.6 - 1 = -3.2, and iKind 1 gives a delay
		// of 0.
		lTamp.from = -0.6f - iAll - 1 ;
		//先用alpha動畫 讓卡片圖案儘量消失 然後再等後一個也剛好消失時才PingPong
		//目的是讓PingPong的起始點一樣
		lTamp.to = 1 ;
		//目的是要等待alpha消失
		lTamp.delay = (iKind) - 1 ;
	}
	// --------------------
	// 圖片底層
	// (強調圖片需要引用人形頭)
	// --------------------
	private void SetNoPic(GameObject iObj)
	{
		// A blank card: a silver frame with the soldier sprite, star and card back hidden. It
		// registers no labels and loads no atlas.
		GameObject lObj = GBuild.BuildGameObject(mSoldierObj) ;
		lObj.SetActive(true);
		lObj.name = mSoldierObj.name ;
		Extension.AddChild(iObj, lObj);
		lObj.transform.localPosition = Vector3.zero;
		Extension.LocalScale(lObj,Vector3.one);
		GameObject.Destroy(lObj.GetComponent<UIPanel>());
		//蕾蒂的框

		Extension.GetComponent<UISprite>(lObj , "Frame").spriteName = "FrameSilver" ;
		//蕾蒂的圖
		Extension.GetComponent<UISprite>(lObj , "Soldier").spriteName = "MB055";
		//星星道具拿掉
		Extension.FindChild(lObj , "Star_New").gameObject.SetActive(false);
		//卡片拿掉
		Extension.FindChild(lObj , "CardBg").gameObject.SetActive(false);
		UISprite lSoldier = Extension.GetComponent<UISprite>(lObj, "Soldier") ;
		lSoldier.gameObject.SetActive(false);

		Extension.FindChild(lObj, "Lock").gameObject.SetActive(false) ;
	}
	/// <summary>
	/// 拔掉全部武器圖片
	/// </summary>
	public static IEnumerator FreeWeaponPic()
	{
		yield return true;
		// Frees each recorded bundle once per entry and then empties the list, so a second call
		// frees nothing.
		for(int i = 0 ; i < Self.mWeaponList.Count ; i++)
		{
			GAssetDLoad.FreeBundle(new BundleInfoType( Self.mWeaponList[i] , 1 ));
		}
		Self.mWeaponList.Clear();


		for(int i = 0 ; i < Self.mSkillList.Count ; i++)
		{
			GAssetDLoad.FreeBundle(new BundleInfoType( Self.mSkillList[i] , 1 ));
		}
		Self.mSkillList.Clear();
	}
	public List<UILabel> GetBonuslist()
	{
		// Returns the live list itself, so whatever the caller changes, UpdateInfo will also fade.
		return mBonusList;
	}
}

/*
 * Creates and tears down the three character-creation panels under a single static Self. Init
 * waits a frame, returns if Self already exists, then loads the name, selection and info bundles
 * in that order, each one after the previous finishes. Each loader builds its panel, offsets it,
 * attaches it under Anchor2D at unit scale, sets its shown and hidden positions and calls its
 * Init. Free undoes this for each panel and clears Self, so it expects all three panels to have
 * been built.
 */
using System.Collections;
using UnityEngine;

public class TCreatPlayerManager
{
	public static TCreatPlayerManager Self;
	//選擇介面
	public MSelectBtnUI mSelectBtnUI;
	//輸入名字介面
	public MPlayerNameUI mPlayerNameUI;
	//角色資訊介面
	public MSortInfoUI mSortInfoUI;
	
	public static IEnumerator  Init()
	{
		yield return true;

		// Self is assigned before the loads start, so a second Init during loading also returns
		// here.
		if (Self != null) yield break;

		Self = new TCreatPlayerManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.PlayerName, Self.PlayerNameFinishData));
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SelectBtn, Self.SelectBtnFinishData));
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SortInfo, Self.SortInfoFinishData));
	}

	public static IEnumerator  Free()
	{
		if (Self == null) yield break;
		
		yield return true;
		
		// Each panel is detached, and its atlas and bundle are released, before the panel object
		// itself is destroyed.
		Self.mSelectBtnUI.RemoveParent();
		GAltasManger.FreeAltasBundle(Self.mSelectBtnUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.SelectBtn);
		Self.mSelectBtnUI.Free();

		Self.mPlayerNameUI.RemoveParent();
		GAltasManger.FreeAltasBundle(Self.mPlayerNameUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.PlayerName);
		Self.mPlayerNameUI.Free();

		Self.mSortInfoUI.RemoveParent();
		GAltasManger.FreeAltasBundle(Self.mSortInfoUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.SortInfo);
		Self.mSortInfoUI.Free();
		
		Self = null;
	}

	IEnumerator SelectBtnFinishData(Object[] iBundle)
	{
		yield return true;

		GameObject aMainObj = iBundle.Build("SelectBtn", "SelectBtn");
		mSelectBtnUI = aMainObj.AddComponent<MSelectBtnUI>();
		
		//修正在Init前Layout歸位為零之bug
		mSelectBtnUI.transform.Translate(1000f ,0f, 0f);
		
		mSelectBtnUI.transform.Translate(-1000f ,0f, 0f);
		mSelectBtnUI.gameObject.SetActive(false);
		
		MGameSys.Self.Anchor2D.AddChild(mSelectBtnUI.gameObject);
		//避免背景畫面顯示不在Local(0,0,0)
		mSelectBtnUI.LocalScale(Vector3.one);
		// The hidden x of 614 lies 570 units right of the shown x of 44, the same as for the name
		// panel; the info panel uses 0 and 661.
		mSelectBtnUI.mOrinPos = new Vector3(44f,143f,-371f);
		mSelectBtnUI.HidePos = new Vector3(614f,143f,-371f);
		mSelectBtnUI.Init();
	}

	IEnumerator PlayerNameFinishData(Object[] iBundle)
	{
		yield return true;
		GameObject aMainObj = iBundle.Build("PlayerName","PlayerName");
		mPlayerNameUI = aMainObj.AddComponent<MPlayerNameUI>();
		
		//修正在Init前Layout歸位為零之bug
		mPlayerNameUI.transform.Translate(1000f ,0f, 0f);

		//為了使背景圖抗鋸齒
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
		//產生輸入名稱隨機資料
		yield return MGameSys.Self.StartCoroutine(TPlayerRandomName.Init());
		
		// The +1000 offset stays on while the atlas and random-name data load and is removed only
		// after both finish.
		mPlayerNameUI.transform.Translate(-1000f ,0f, 0f);
		mPlayerNameUI.gameObject.SetActive(false);
		
		MGameSys.Self.Anchor2D.AddChild(mPlayerNameUI.gameObject);		
		//避免背景畫面顯示不在Local(0,0,0)
		mPlayerNameUI.LocalScale(Vector3.one);
		mPlayerNameUI.mOrinPos = new Vector3(44f,143f,-371f);
		mPlayerNameUI.HidePos = new Vector3(614f,143f,-371f);
		// Init runs after TPlayerRandomName.Init has finished, while the panel is still inactive.
		mPlayerNameUI.Init();
	}

	IEnumerator SortInfoFinishData(Object[] iBundle)
	{
		yield return true;
		GameObject aMainObj = iBundle.Build("SortInfo", "SortInfo");
		mSortInfoUI = aMainObj.AddComponent<MSortInfoUI>();

		mSortInfoUI.transform.Translate(1000f ,0f, 0f);
		
		//為了使背景圖抗鋸齒
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));

		mSortInfoUI.transform.Translate(-1000f ,0f, 0f);
		mSortInfoUI.gameObject.SetActive(false);

		MGameSys.Self.Anchor2D.AddChild(mSortInfoUI.gameObject);
		
		//避免背景畫面顯示不在Local(0,0,0)
		mSortInfoUI.LocalScale(Vector3.one);

		mSortInfoUI.mOrinPos = new Vector3(0f,-357f,-371f);
		mSortInfoUI.HidePos = new Vector3(661,-357f,-371f);
		// Like the other two panels, this one is inactive and parented under Anchor2D before its
		// Init runs.
		mSortInfoUI.Init();
	}
}

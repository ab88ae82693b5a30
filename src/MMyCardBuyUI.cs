/*
 * Builds a scrolling purchase list of diamond packages from two hard-coded price tables, and sends
 * a click on an entry to one of two payment calls. Init clones a hidden template row once as an
 * info box and once per mInfos entry. Each row button carries an MItem index. ToMyCardList and
 * ToTaobaoList set mKind, refill the row labels from the matching table, reset the scroll and show
 * the panel. OnBtnClick uses mKind and the clicked row's index to pick the package, so the table
 * shown and mKind must stay in step. Init must run before either list method, because both rely on
 * mBtnAy and mDragPanel.
 */
using UnityEngine;

public class MMyCardBuyUI : MBaseUI{

    private GameObject mBannerBtn;
    private GameObject mBtnOrig;
    private GameObject mInfoBox;
    private UIDraggablePanel mDragPanel;
    /// <summary>
    /// One purchasable package: DisplayName and DisplayPrice are only label text, while Price is
    /// the number handed to the payment call.
    /// </summary>
    private struct BtnInfo
    {
        public string DisplayName;
        public string DisplayPrice;
        public int Price;

        public BtnInfo(string name,string count,int num){
            DisplayName = name;
            DisplayPrice = count;
            Price = num;
        }
    }
    /// <summary>
    /// Packages for mKind 0. Its length sets how many row buttons Init creates (13), so no other
    /// table may be longer.
    /// </summary>
    private BtnInfo[] mInfos = new BtnInfo[]
    {
        new BtnInfo("60鑽石", "50", 50),
        new BtnInfo("168鑽石", "150", 150),
		new BtnInfo("390鑽石", "300", 300),
		new BtnInfo("470鑽石", "350", 350),
		new BtnInfo("540鑽石", "400", 400),
		new BtnInfo("610鑽石", "450", 450),
		new BtnInfo("680鑽石", "500", 500),
		new BtnInfo("1390鑽石", "1000", 1000),
		new BtnInfo("1600鑽石", "1150", 1150),
		new BtnInfo("2850鑽石", "2000", 2000),
		new BtnInfo("4500鑽石", "3000", 3000),
		new BtnInfo("8000鑽石", "5000", 5000),
		new BtnInfo("18000鑽石", "10000", 10000),
    };

    /// <summary>
    /// Packages for mKind 1. With 6 entries it reuses only rows 0 to 5 of the 13 built buttons.
    /// </summary>
    private BtnInfo[] mTaoBaoInfos = new BtnInfo[]
    {
        new BtnInfo("168鑽石", "150", 150),
		new BtnInfo("560鑽石", "400", 400),
		new BtnInfo("1750鑽石", "1200", 1200),
		new BtnInfo("4650鑽石", "3000", 3000),
		new BtnInfo("8500鑽石", "5000", 5000),
		new BtnInfo("18800鑽石", "10000", 10000),
	};

    /// <summary>
    /// 0 selects mInfos and 1 selects mTaoBaoInfos; any other value makes OnBtnClick do nothing.
    /// </summary>
    private int mKind = 0;

    /// <summary>
    /// Entry i is the button built for row i. Both tables share these buttons, so which table is
    /// shown is decided by mKind, not by the buttons.
    /// </summary>
    private UIButtonMessage[] mBtnAy;

    public void Init()
    {
        mDragPanel = this.FindChild("Frame").GetComponent<UIDraggablePanel>();
        mBannerBtn = this.FindChild("Frame/Frame_Banner").gameObject;
        mBannerBtn.SetActive(false);
        mBtnOrig = this.FindChild("Frame/Frame").gameObject;

        // The four label children are turned off on the template before any cloning, so every copy
        // starts with them hidden.
        mBtnOrig.FindChild("Label_1").gameObject.SetActive(false);
        mBtnOrig.FindChild("Label_2").gameObject.SetActive(false);
        mBtnOrig.FindChild("Word_Label_1").gameObject.SetActive(false);
        mBtnOrig.FindChild("Word_Label_2").gameObject.SetActive(false);

        // The template itself stays inactive and serves only as the source for clones.
        mBtnOrig.SetActive(false);

        // The info box is a template clone with most children hidden and the wood frame enlarged
        // to 616 by 200. What remains is one text block of five UI strings placed above the rows.
        mInfoBox = GBuild.BuildGameObject(mBtnOrig);
        mInfoBox.transform.parent = mDragPanel.transform;
        mInfoBox.transform.localPosition = mBtnOrig.transform.localPosition;
        mInfoBox.transform.localScale = mBtnOrig.transform.localScale;
        mInfoBox.FindChild("Bg").gameObject.SetActive(false);
        mInfoBox.FindChild("BuyBtn").gameObject.SetActive(false);
        mInfoBox.FindChild("Dress").gameObject.SetActive(false);
        mInfoBox.FindChild("InfoFrame_2").gameObject.SetActive(false);
        mInfoBox.FindChild("Pic").gameObject.SetActive(false);
        mInfoBox.FindChild("InfoFrame").gameObject.SetActive(false);
        mInfoBox.FindChild("Word_JewelNum").gameObject.SetActive(false);

        mInfoBox.FindChild("Word_CoinsNum").gameObject.SetActive(false);
        mInfoBox.FindChild("Word_Prize").gameObject.SetActive(false);

        mInfoBox.FindChild("WoodFrame").localScale = new Vector3(616,200,1);
        mInfoBox.FindChild("WoodFrame").localPosition = new Vector3(3,-50,0);

        TextMesh textMesh = mInfoBox.FindChild("Word_Jewel").GetComponent<TextMesh>();
        TDynamicTextManager.Self.AddFont(textMesh);
        textMesh.text = TUITextManager.Self.GetUIText(200644) + "\n"
                        + TUITextManager.Self.GetUIText(200645) + "\n"
                        + TUITextManager.Self.GetUIText(200646) + "\n"
                        + TUITextManager.Self.GetUIText(200647) + "\n"
                        + TUITextManager.Self.GetUIText(200648);
        textMesh.transform.localPosition = new Vector3(-240,22,0);
        mInfoBox.SetActive(true);

        mBtnAy = new UIButtonMessage[mInfos.Length];

        for (int i = 0; i < mInfos.Length; i++)
        {
            GameObject iBtnObj = GBuild.BuildGameObject(mBtnOrig);
            iBtnObj.transform.parent = mDragPanel.transform;
            // Rows stack downward below the info box: i = 0 sits at y = -540, i = 1 at -680, and
            // the last of the 13 rows at -540 - 140 * 12 = -2220.
            iBtnObj.transform.localPosition = new Vector3(0, -540, 0) + new Vector3(0, -140, 0) * i;
            iBtnObj.transform.localScale = mBtnOrig.transform.localScale;
            mBtnAy[i] = iBtnObj.AddComponent<UIButtonMessage>();
            // This MItem index is the only link OnBtnClick has from a clicked object back to its
            // table row.
            mBtnAy[i].AddComponent<MItem>().mIdx = i;
            // Clicks are delivered as a message named OnBtnClick to this object, which is how the
            // private handler gets called.
            mBtnAy[i].target = gameObject;
            mBtnAy[i].trigger = UIButtonMessage.Trigger.OnClick;
            mBtnAy[i].functionName = "OnBtnClick";

            TextMesh text_Prize = iBtnObj.GetComponent<TextMesh>("Word_Prize");
            TDynamicTextManager.Self.AddFont(text_Prize);
            text_Prize.text = TUITextManager.Self.GetUIText(200146) + mInfos[i].DisplayPrice +"點";

            TextMesh text_Coin = iBtnObj.GetComponent<TextMesh>("Word_CoinsNum");
            TDynamicTextManager.Self.AddFont(text_Coin);
            text_Coin.text = string.Empty;

            TextMesh text_JewelName = iBtnObj.GetComponent<TextMesh>("Word_Jewel");
            TDynamicTextManager.Self.AddFont(text_JewelName);
            text_JewelName.text = mInfos[i].DisplayName.ToHtmlColor("#FFFF99");

            TextMesh text_JewelPrice = iBtnObj.GetComponent<TextMesh>("Word_JewelNum");
            TDynamicTextManager.Self.AddFont(text_JewelPrice);
            text_JewelPrice.text = string.Empty;

            iBtnObj.SetActive(true);
        }
    }

    /// <summary>
    /// Rewrites every row from mInfos, now with "$" before the price, and reactivates all rows.
    /// This undoes the hiding done by SetTaoBaoContent when switching back.
    /// </summary>
    private void SetMycardContent()
    {
        for (int i = 0; i < mInfos.Length; i++)
        {
            TextMesh text_Prize = mBtnAy[i].GetComponent<TextMesh>("Word_Prize");
            TDynamicTextManager.Self.AddFont(text_Prize);
            text_Prize.text = TUITextManager.Self.GetUIText(200146) + "$" + mInfos[i].DisplayPrice + "點";

            TextMesh text_Coin = mBtnAy[i].GetComponent<TextMesh>("Word_CoinsNum");
            TDynamicTextManager.Self.AddFont(text_Coin);
            text_Coin.text = string.Empty;

            TextMesh text_JewelName = mBtnAy[i].GetComponent<TextMesh>("Word_Jewel");
            TDynamicTextManager.Self.AddFont(text_JewelName);
            text_JewelName.text = mInfos[i].DisplayName.ToHtmlColor("#FFFF99");

            TextMesh text_JewelPrice = mBtnAy[i].GetComponent<TextMesh>("Word_JewelNum");
            TDynamicTextManager.Self.AddFont(text_JewelPrice);
            text_JewelPrice.text = string.Empty;

            mBtnAy[i].gameObject.SetActive(true);
        }
    }

    private void SetTaoBaoContent()
    {
        // All 13 rows are hidden first. Otherwise, after switching from the longer list, rows 6 to
        // 12 would stay visible with stale content.
        for (int i = 0;i < mInfos.Length; i++)
        {
            mBtnAy[i].gameObject.SetActive(false);
        }

        // Indexes mBtnAy with the second table's indices. This works only while mTaoBaoInfos is no
        // longer than mInfos.
        for (int i = 0; i < mTaoBaoInfos.Length; i ++)
        {
            TextMesh text_Prize = mBtnAy[i].GetComponent<TextMesh>("Word_Prize");
            TDynamicTextManager.Self.AddFont(text_Prize);
            text_Prize.text = TUITextManager.Self.GetUIText(200146) +"$" + mTaoBaoInfos[i].DisplayPrice;

            TextMesh text_Coin = mBtnAy[i].GetComponent<TextMesh>("Word_CoinsNum");
            TDynamicTextManager.Self.AddFont(text_Coin);
            text_Coin.text = string.Empty;

            TextMesh text_JewelName = mBtnAy[i].GetComponent<TextMesh>("Word_Jewel");
            TDynamicTextManager.Self.AddFont(text_JewelName);
            text_JewelName.text = mTaoBaoInfos[i].DisplayName.ToHtmlColor("#FFFF99");

            TextMesh text_JewelPrice = mBtnAy[i].GetComponent<TextMesh>("Word_JewelNum");
            TDynamicTextManager.Self.AddFont(text_JewelPrice);
            text_JewelPrice.text = string.Empty;

            mBtnAy[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the four label children on every row only when GMark.Is reports mark 1 in the player's
    /// EverMark. Otherwise the labels are left as they are. Only ToMyCardList calls this.
    /// </summary>
    public void CheckFirstPay()
    {
        if (GMark.Is(GManData.mPlayer.KeepData.EverMark, 1))
        {
            for(int i = 0; i < mInfos.Length; i++)
            {
                mBtnAy[i].FindChild("Label_1").gameObject.SetActive(false);
                mBtnAy[i].FindChild("Label_2").gameObject.SetActive(false);
                mBtnAy[i].FindChild("Word_Label_1").gameObject.SetActive(false);
                mBtnAy[i].FindChild("Word_Label_2").gameObject.SetActive(false);
                
            }
        }
    }

    private void OnBtnClick(GameObject iObj)
    {
        // The clicked object is the row's own GameObject, which carries the MItem attached in
        // Init.
        MItem info = iObj.GetComponent<MItem>();

        // The index is read against whichever table was last opened. A row visible in one list
        // therefore buys that list's package at the same position.
        if (mKind == 0)
        {
            //MyCard 支付
            MMyCardPayMgr.Self.SendGetAuthCode(mInfos[info.mIdx].DisplayName,mInfos[info.mIdx].Price);
        }

        else if (mKind == 1)
        {
            //淘寶 支付
            MSTSPluginConsole.Self.FragmentPay(
            mTaoBaoInfos[info.mIdx].DisplayName, mTaoBaoInfos[info.mIdx].DisplayName, mTaoBaoInfos[info.mIdx].Price.ToString(), "is Extend Info", "http://notify.msp.hk/notify.htm");
        }
    }

    /// <summary>
    /// Destroying this object also removes all cloned rows and the info box, since they are
    /// parented under its drag panel.
    /// </summary>
    public void Free()
    {
        Destroy(gameObject);
    }

    public void ToMyCardList()
    { 
        // mKind is set before the content is filled, so that later clicks use the same table the
        // rows now show.
        mKind = 0;
        TMainUIManger.Self.mUI.mNowUI = this;
        CheckFirstPay();
        SetMycardContent();
        // Scrolls the list back to its start after the rows change, so a shorter list does not
        // open part-way down.
        mDragPanel.ResetPosition();
        Show();
        // Registers the back button to send "MyCardListToStore" to this object, which returns to
        // the store.
        TMainUIManger.Self.BackBtn("MyCardListToStore", gameObject, TUITextManager.Self.GetUIText(200418) + TUITextManager.Self.GetUIText(10295));
    }

    public void ToTaobaoList()
    {
        mKind = 1;
        TMainUIManger.Self.mUI.mNowUI = this;
        SetTaoBaoContent();
        mDragPanel.ResetPosition();
        Show();
        // Uses the same back target as ToMyCardList, so both lists return to the store the same
        // way.
        TMainUIManger.Self.BackBtn("MyCardListToStore", gameObject, "支付寶" + TUITextManager.Self.GetUIText(10295));
    }

    /// <summary>
    /// Hides the mManID object and this panel, reactivates the store UI, and registers "ToStore" on
    /// the store object as its return step.
    /// </summary>
    public void MyCardListToStore()
    {
        TMainUIManger.Self.mUI.mManID.gameObject.SetActive(false);
        TStoreManager.Self.mUI.gameObject.SetActive(true);
        UnShow();
        TMainUIManger.Self.mUI.RetrunBack(TStoreManager.Self.mUI.gameObject,"ToStore");
    }
}

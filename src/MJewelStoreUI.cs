/*
 * Builds and drives the diamond store screen. Init turns one prefab row into a scrolling list of
 * purchase buttons plus two banner offers, sized from the built-in table or, with Google IAB, from
 * the loaded sku list. A click on a row or banner ends in SendBuyJewelMsg, which either starts a
 * Google purchase or opens the buy-point screen. ProcessPurchase then posts the Google receipt to
 * the web service, saving the request first so it can be resent. It maps the reply to a buy state,
 * a message box, a player-data refresh and consumption of the product. TJewelStoreManager owns the
 * single instance, loads its bundle and calls Init when Google IAB is off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DorneRen;
using P31RestKit;
using UnityEngine;

public class MJewelStoreUI : MBaseUI
{
    /// <summary>
    /// Stages of an Android purchase; of these, ProcessPurchase only ever sets
    /// ProcessPurchaseComplete and ProcessPurchaseFail.
    /// </summary>
    public enum eAndroidBuyState
    {
        Start,
        InitIABComplete,
        InitIABFail,
        QueryComplete,
        QueryFail,
        ResendComfirmed,
        ProcessPurchaseComplete,
        ProcessPurchaseFail,
        ComsumePurchaseComplete,
        ComsumePurchaseFail
    }

    /// <summary>
    /// One button per store row, index i holding kind i + 1; slot 0 is the prefab row and the rest
    /// are clones of it made in BuildContent.
    /// </summary>
    private UIButtonMessage[] mBuyJewelBtnEventAy;

    private UIDraggablePanel mDragPanel;

    private TextMesh[] mPriceAy;

    private TextMesh[] mCountAy;

    private MItem[] mJewelBtnAy;

    /// <summary>
    /// Row count that sizes every per-row array in Init; it is replaced by the sku count when
    /// Google IAB sku data is present.
    /// </summary>
    private int mMaxCount = 7;

    private UIButtonMessage mBannerBtnEvent;

    private UIButtonMessage mBannerBtn150Event;

    public bool isInit;
    public static int keepDiamond = 0;


    public static string orderId = String.Empty;
    private string payWay = String.Empty;
    private int mTmpID;

    /// <summary>
    /// Written by ProcessPurchase whenever the server answers with text, and on failures that are
    /// shown to the player.
    /// </summary>
    public MJewelStoreUI.eAndroidBuyState mAndroidBuyState;

    public List<GooglePurchase> purchases;

    /// <summary>
    /// Google sku list; when it is non-empty at Init it replaces the built-in table, one row per
    /// sku in list order.
    /// </summary>
    public List<GoogleSkuInfo> skus;

    public int ConnectCntAndroid;

    /// <summary>
    /// Built-in rows used when there is no Google sku data; the last argument runs 1 to 7 in row
    /// order, matching the 1-based button mID.
    /// </summary>
    private TJewelData[] mJewelDataAy = new TJewelData[]
    {
        new TJewelData(String.Empty, 75, "60", "鑽石", 1),
        new TJewelData(String.Empty, 240, "180", "鑽石", 2),
        new TJewelData(String.Empty, 530, "390", "鑽石", 3),
        new TJewelData(String.Empty, 1040, "750", "鑽石", 4),
        new TJewelData(String.Empty, 1600, "1140", "鑽石", 5),
        new TJewelData(String.Empty, 2830, "1990", "鑽石", 6),
        new TJewelData(String.Empty, 4500, "2990", "鑽石", 7)
    };

    /// <summary>
    /// With Google IAB, skus must be set before this runs, since the row count and texts come from
    /// them. The steps depend on order: row 0 is wired before BuildContent clones it, all rows
    /// exist before SetContent, and mDragPanel is set before CloseBanner resets it.
    /// </summary>
    public void Init()
    {
        this.isInit = true;

        this.GetComponent<BoxCollider>("Frame/Frame/BuyBtn").enabled = false;

        if (CSystem.cUseGoogleIAB && this.skus != null && this.skus.Count != 0)
        {
            this.mMaxCount = this.skus.Count;
            this.mJewelDataAy = new TJewelData[this.mMaxCount];
            for (int i = 0; i < this.mMaxCount; i++)
            {
                // Each sku title must contain '(' or Substring throws; the row name is the text
                // before the first '(', so "100 Diamonds (Game)" gives "100 Diamonds " with its
                // trailing space.
                this.mJewelDataAy[i] = new TJewelData(String.Empty, 0, this.skus[i].price, this.skus[i].title.Substring(0, this.skus[i].title.IndexOf('(')), (byte)(i + 1));
            }
        }

        this.mBuyJewelBtnEventAy = new UIButtonMessage[this.mMaxCount];
        this.mJewelBtnAy = new MItem[this.mMaxCount];
        this.mPriceAy = new TextMesh[this.mMaxCount];
        this.mCountAy = new TextMesh[this.mMaxCount];

        // Row 0 is the existing prefab frame. A click sends BuyJewelBtnEvent to this object with
        // the clicked row, whose MItem mID says which kind to buy.
        this.mBuyJewelBtnEventAy[0] = this.AddComponent<UIButtonMessage>("Frame/Frame");
        this.mBuyJewelBtnEventAy[0].trigger = UIButtonMessage.Trigger.OnClick;
        this.mBuyJewelBtnEventAy[0].target = base.gameObject;
        this.mBuyJewelBtnEventAy[0].functionName = "BuyJewelBtnEvent";
        this.mJewelBtnAy[0] = this.mBuyJewelBtnEventAy[0].AddComponent<MItem>();
        this.mJewelBtnAy[0].mID = 1;

        // The whole 650×130 row is the click area. The inner BuyBtn's own collider and offset are
        // turned off so the row itself receives the click.
        BoxCollider box_collider = this.mBuyJewelBtnEventAy[0].GetComponent<BoxCollider>();
        box_collider.size = new Vector3(650f, 130f, 1f);
        this.mBuyJewelBtnEventAy[0].GetComponent<UIButtonOffset>("BuyBtn").enabled = false;
        this.mBuyJewelBtnEventAy[0].GetComponent<BoxCollider>("BuyBtn").enabled = false;

        // The first banner buys kind 1, and its text is formatted with the first row's price.
        mBannerBtnEvent = this.AddComponent<UIButtonMessage>("Frame/Frame_Banner/OkBtn");
        mBannerBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
        mBannerBtnEvent.target = base.gameObject;
        mBannerBtnEvent.functionName = "BannerBtnEvent";

        mBannerBtnEvent.GetComponent<UIButtonOffset>().enabled = false;

        mBannerBtnEvent.LocalScale(Vector3.one);
        mBannerBtnEvent.LocalPostion(new Vector3(14.54721f, -123.0886f, -23f));

        // The banner's parent frame gets a 650×350 collider as its click area.
        box_collider = mBannerBtnEvent.transform.parent.GetComponent<BoxCollider>();

        box_collider.size = new Vector3(650f, 350f, 1f);

        TextMesh aWordText = mBannerBtnEvent.GetComponent<TextMesh>("Word");
        mBannerBtnEvent.LocalScale(Vector3.one);
        aWordText.text = String.Format(TUITextManager.Self.GetUIText(200315), mJewelDataAy[0].Price);

        TDynamicTextManager.Self.AddFont(aWordText);
        // The banner is finished before it is cloned, so the clone already carries its
        // UIButtonMessage. That is why the second banner's button is fetched with GetComponent
        // rather than added.
        this.GetComponent<UISlicedSprite>("Frame/Frame_Banner/Banner").spriteName = "Banner_2";
        GameObject aBanner2Obj = GBuild.BuildGameObject(this.FindChild("Frame/Frame_Banner").gameObject);
        aBanner2Obj.name = "Frame_Banner2";
        this.FindChild("Frame").gameObject.AddChild(aBanner2Obj);
        aBanner2Obj.LocalScale(new Vector3(1f, 1f, 1f));
        this.mBannerBtn150Event = this.GetComponent<UIButtonMessage>("Frame/Frame_Banner2/OkBtn");
        this.mBannerBtn150Event.trigger = UIButtonMessage.Trigger.OnClick;
        this.mBannerBtn150Event.target = base.gameObject;
        this.mBannerBtn150Event.functionName = "BannerBtn150Event";
        this.mBannerBtn150Event.GetComponent<UIButtonOffset>().enabled = false;
        // The cloned button loses its UIButtonColor, and its background is set to opaque white
        // below.
        UnityEngine.Object.Destroy(this.mBannerBtn150Event.GetComponent<UIButtonColor>());
        this.mBannerBtn150Event.LocalScale(Vector3.one);
        this.mBannerBtn150Event.LocalPostion(new Vector3(14.54721f, -123.0886f, -23f));
        box_collider = this.mBannerBtn150Event.transform.parent.GetComponent<BoxCollider>();
        box_collider.size = new Vector3(650f, 350f, 1f);
        aWordText = this.mBannerBtn150Event.GetComponent<TextMesh>("Word");
        // The second banner buys kind 2 and shows the second row's price.
        aWordText.text = String.Format(TUITextManager.Self.GetUIText(200606), mJewelDataAy[1].Price);

        TDynamicTextManager.Self.AddFont(aWordText);
        this.GetComponent<UISlicedSprite>("Frame/Frame_Banner2/Banner").spriteName = "Banner_150";
        this.mBannerBtn150Event.GetComponent<UISprite>("Background").color = new Color(1f, 1f, 1f, 1f);
        this.BuildContent();
        this.SetContent();
        this.SetWordPosition();
        this.mDragPanel = this.GetComponent<UIDraggablePanel>("Frame");
        // An NGUI clip range is centre x, centre y, width, height, so the visible window is
        // 700×560 centred at y = -534.952.
        this.mDragPanel.GetComponent<UIPanel>().clipRange = new Vector4(0f, -534.952f, 700f, 560f);
        this.mDragPanel.GetComponent<UIPanel>().Refresh();
        // Layout runs last, once the buttons and drag panel exist. CloseBanner positions rows and
        // banners, and CloseFirstRefill sets the per-row labels.
        this.CloseBanner();
        this.CloseFirstRefill();
    }

    public void Free()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    /// <summary>
    /// Shows this screen over the store and registers a back button that calls JewelStoreToStore on
    /// this object.
    /// </summary>
    public void StoreToJewelStore()
    {
        this.Show();
        TMainUIManger.Self.mUI.mNowUI = this;
        TMainUIManger.Self.BackBtn("JewelStoreToStore", base.gameObject, TUITextManager.Self.GetUIText(10178));
        TMainUIManger.Self.mUI.mManID.gameObject.SetActive(true);
    }

    /// <summary>
    /// Undoes StoreToJewelStore: hides the id display, reactivates the store UI and hides this
    /// screen.
    /// </summary>
    public void JewelStoreToStore()
    {
        TMainUIManger.Self.mUI.mManID.gameObject.SetActive(false);
        TStoreManager.Self.mUI.gameObject.SetActive(true);
        this.UnShow();
        TMainUIManger.Self.mUI.RetrunBack(TStoreManager.Self.mUI.gameObject, "ToStore");    
    }

    /// <summary>
    /// Click handler named in each row's UIButtonMessage; the row's mID is the 1-based kind.
    /// </summary>
    public void BuyJewelBtnEvent(GameObject iObj)
    {
        if (iObj == null)
        {
            return;
        }
        int iKind = iObj.GetComponent<MItem>().mID;
        this.SendBuyJewelMsg(iKind);
    }

    /// <summary>
    /// Verifies one Google purchase with the web service by posting the same form body that it logs
    /// and saves. iNotify decides whether the connect overlay is closed and a message box is shown.
    /// </summary>
    public IEnumerator ProcessPurchase(GooglePurchase purchase, bool iNotify = true)
    {
        string signature = purchase.signature;
        string originalJson = purchase.originalJson;
        string key = "YOUR_PURCHASE_HASH_KEY";
        string uid = GManData.mPlayer.ManID.ToString();
        // The server number is the last two decimal digits of the player id, so ManID 12345 gives
        // "45".
        string serverno = (GManData.mPlayer.ManID % 100u).ToString();
        string flow = GManData.mDBID.ToString();
        // The hash is the lower-case MD5 of uid, server number, flow, the raw signature and the
        // key, joined without separators. Only the posted signature has '+' replaced by '_'.
        string e = (uid + serverno + flow + signature + key).ToMD5().ToLower();
        string url = CSystem.WebServiceURL;
        Debug.Log(url);
        Debug.Log(string.Concat(new string[]
        {
            "uid=",
            uid,
            "&serverno=",
            serverno,
            "&flow=",
            flow,
            "&signature=",
            signature.Replace('+', '_'),
            "&message=",
            originalJson,
            "&hash=",
            e
        }));
        // The request is saved to TStoreKitManager.mPath before sending, so an unconfirmed
        // purchase can be resent. ClearCode removes it only on replies "0" and "2".
        TBuyCode tBuyCode = new TBuyCode(string.Concat(new string[]
        {
            "uid=",
            uid,
            "&serverno=",
            serverno,
            "&flow=",
            flow,
            "&signature=",
            signature.Replace('+', '_'),
            "&message=",
            originalJson,
            "&hash=",
            e
        }));
        XmlSaveLoad<TBuyCode>.SaveXML(TStoreKitManager.mPath, tBuyCode);
        // Passing a byte body makes WWW send a POST to the web service URL.
        WWW iWww = new WWW(url, ("uid=" + uid + "&serverno=" + serverno + "&flow=" + flow + "&signature=" + signature.Replace('+', '_') + "&message=" + originalJson + "&hash=" + e).ToByteArray());

        yield return iWww;
        // A transport error ends the run; with iNotify off, no state is written and nothing is
        // shown.
        if (iWww.error != null && iWww.error != string.Empty)
        {
            if (iNotify)
            {
                this.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.ProcessPurchaseFail;
                TConnectManager.Self.Close();
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200400), TUITextManager.Self.GetUIText(100009), null);
            }

            if (iWww.error == "couldn't connect to host")
            {
                Debug.Log(iWww.error);
            }
            else
            {
                Debug.Log(iWww.error);
            }
            yield break;
        }

        // An empty reply, or one that starts with '<', is not treated as a result code.
        if (iWww.text == string.Empty || iWww.text.Substring(0, 1) == "<")
        {
            if (iNotify)
            {
                this.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.ProcessPurchaseFail;
                TConnectManager.Self.Close();
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
                Debug.Log("訊息是空的");
                yield break;
            }
        }
        else
        {
            string text = iWww.text;
            switch (text)
            {
                // "0" is success. The saved request is cleared and player data is refetched, with
                // the second argument 1 when notifying and 2 otherwise. The Google product is then
                // consumed.
                case "0":
                    {
                        Debug.Log("Suscess0");
                        TStoreKitManager.ClearCode();
                        if (iNotify)
                        {
                            TConnectManager.Self.Close();
                            GMsgCommon.Send_GetPlayerData_Msg(15, 1, true);
                        }
                        else
                        {
                            GMsgCommon.Send_GetPlayerData_Msg(15, 2, true);
                        }

                        this.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.ProcessPurchaseComplete;
                        GoogleIAB.consumeProduct(purchase.productId);
                        yield break;
                    }
                // "1" fails; the saved request is kept and the product is not consumed.
                case "1":
                    {
                        Debug.Log("1: 購買資料有誤");
                        this.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.ProcessPurchaseFail;
                        if (iNotify)
                        {
                            TConnectManager.Self.Close();
                            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
                        }

                        yield break;
                    }
                   
                // "2" means the order is already recorded, so it is handled like success: the
                // request is cleared, the product consumed and player data refetched.
                case "2":
                    {
                        Debug.Log("2: 此訂單已存在");
                        TStoreKitManager.ClearCode();
                        if (iNotify)
                        {
                            TConnectManager.Self.Close();
                            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200399), TUITextManager.Self.GetUIText(100009), null);
                        }

                        this.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.ProcessPurchaseComplete;
                        GoogleIAB.consumeProduct(purchase.productId);
                        GMsgCommon.Send_GetPlayerData_Msg(15, 2, true);
                        yield break;
                    }

                // "3" and "4" fail but keep the saved request, and their message box gets
                // TStoreKitManager.ReSendCode as its callback.
                case "3":
                    {
                        Debug.Log("3: 伺服器維護中");
                        this.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.ProcessPurchaseFail;
                        if (iNotify)
                        {
                            TConnectManager.Self.Close();
                            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), new TOnEvent(TStoreKitManager.ReSendCode));
                        }

                        yield break;
                    }

                case "4":
                    {
                        Debug.Log("4: 儲值失敗");
                        this.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.ProcessPurchaseFail;
                        if (iNotify)
                        {
                            TConnectManager.Self.Close();
                            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), new TOnEvent(TStoreKitManager.ReSendCode));
                        }

                        yield break;
                    }
            }

            // Any other reply fails. The raw reply is shown in front of the message text, and
            // player data is still refetched.
            this.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.ProcessPurchaseFail;
            if (iNotify)
            {
                TConnectManager.Self.Close();
                MInfoBox.Self.ShowMessage((text + TUITextManager.Self.GetUIText(200058)), TUITextManager.Self.GetUIText(100009), null);
            }
            GMsgCommon.Send_GetPlayerData_Msg(15, 2, true);
        }
    }

    public void SendBuyJewel()
    {
        this.SendBuyJewelMsg(this.mTmpID);
    }

    /// <summary>
    /// iKind is 1-based. With Google IAB it buys productIdentifier[iKind - 1], so kind 2 buys the
    /// second identifier, and passes the same 0-based index to TStoreKitManager. Otherwise it
    /// switches to the buy-point screen.
    /// </summary>
    public void SendBuyJewelMsg(int iKind)
    {
        if (CSystem.cUseGoogleIAB)
        {
            GoogleIAB.purchaseProduct(CSystem.productIdentifier[iKind - 1]);
            TStoreKitManager.Buy_Android(iKind - 1);
        }
        else
        {
            MGameSys.DoStartCoroutine(this.JewelStoreToBuyPoint());
        }
    }

    /// <summary>
    /// Loads TBuyPointManager on first use, with the connect overlay shown while it initialises,
    /// then swaps this screen for its UI.
    /// </summary>
    private IEnumerator JewelStoreToBuyPoint()
    {
        if (TBuyPointManager.Self == null)
        {
            TConnectManager.Self.Open(true, 1);
            yield return MGameSys.DoStartCoroutine(TBuyPointManager.Init());
            TConnectManager.Self.Open(false, 1);
        }

        this.UnShow();
        TBuyPointManager.Self.mUI.Show();
        
    }

    /// <summary>
    /// The banners buy kinds 1 and 2, the same kinds as the first two rows.
    /// </summary>
    private void BannerBtnEvent()
    {
        this.SendBuyJewelMsg(1);
    }

    private void BannerBtn150Event()
    {
        UnityEngine.Debug.Log("QQ");
        this.SendBuyJewelMsg(2);
    }

    /// <summary>
    /// Clones row 0 for rows 1 to mMaxCount - 1 under the same parent, giving each mID i + 1;
    /// CloseBanner sets their positions later.
    /// </summary>
    private void BuildContent()
    {
        for (int i = 1; i < this.mMaxCount; i++)
        {
            this.mBuyJewelBtnEventAy[i] = GBuild.BuildGameObject(this.mBuyJewelBtnEventAy[0].gameObject).GetComponent<UIButtonMessage>();
            this.mBuyJewelBtnEventAy[i].transform.parent = this.mBuyJewelBtnEventAy[0].transform.parent.transform;
            this.mBuyJewelBtnEventAy[i].LocalScale(Vector3.one);
            this.mJewelBtnAy[i] = this.mBuyJewelBtnEventAy[i].GetComponent<MItem>();
            this.mJewelBtnAy[i].mID = i + 1;
        }
    }

    /// <summary>
    /// Fills each row's texts from mJewelDataAy: the count text is set but hidden, the coins text
    /// is emptied, and the price is shown with a prefix chosen by build and language.
    /// </summary>
    private void SetContent()
    {
        for (int i = 0; i < this.mMaxCount; i++)
        {
            this.mPriceAy[i] = this.mBuyJewelBtnEventAy[i].GetComponent<TextMesh>("Word_CoinsNum");
            TDynamicTextManager.Self.AddFont(this.mPriceAy[i]);
            this.mPriceAy[i].text = string.Empty;
            this.mCountAy[i] = this.mBuyJewelBtnEventAy[i].GetComponent<TextMesh>("Word_JewelNum");
            TDynamicTextManager.Self.AddFont(this.mCountAy[i]);
            this.mCountAy[i].text = this.mJewelDataAy[i].Count.ToString().ToHtmlColor("#FFFF99");
            this.mCountAy[i].gameObject.SetActive(false);

            TextMesh[] word_Jewel_ay = new TextMesh[this.mMaxCount];
            TextMesh[] word_Prize_ay = new TextMesh[this.mMaxCount];
            TextMesh[] txt_BuyBtn_ay = new TextMesh[this.mMaxCount];

            word_Jewel_ay[i] = this.mBuyJewelBtnEventAy[i].GetComponent<TextMesh>("Word_Jewel");
            TDynamicTextManager.Self.AddFont(word_Jewel_ay[i]);
            word_Prize_ay[i] = this.mBuyJewelBtnEventAy[i].GetComponent<TextMesh>("Word_Prize");
            TDynamicTextManager.Self.AddFont(word_Prize_ay[i]);
            txt_BuyBtn_ay[i] = this.mBuyJewelBtnEventAy[i].GetComponent<TextMesh>("BuyBtn/Word");
            TDynamicTextManager.Self.AddFont(txt_BuyBtn_ay[i]);
            word_Jewel_ay[i].text = this.mJewelDataAy[i].Name.ToHtmlColor("#FFFF99");
            // Price prefix: the Korea Google build adds none, KR language adds ₩, TAI adds none,
            // and any other language adds $.
            if (DefineCenter.sDefineKind == eDefineKind.Puzzle_Android_KoreaGoogle)
            {
                word_Prize_ay[i].text = TUITextManager.Self.GetUIText(200146) + this.mJewelDataAy[i].Price;
            }
            else if (CSystem.cLanguage == "KR")
            {
                word_Prize_ay[i].text = TUITextManager.Self.GetUIText(200146) + "₩" + this.mJewelDataAy[i].Price;
            }
            else if (CSystem.cLanguage != "TAI")
            {
                word_Prize_ay[i].text = TUITextManager.Self.GetUIText(200146) + "$" + this.mJewelDataAy[i].Price;
            }
            else
            {
                word_Prize_ay[i].text = TUITextManager.Self.GetUIText(200146) + this.mJewelDataAy[i].Price;
            }
            txt_BuyBtn_ay[i].text = TUITextManager.Self.GetUIText(200147);

            // Every row gets a 620×130 collider, narrower than the 650 set on row 0 before
            // cloning.
            this.mBuyJewelBtnEventAy[i].GetComponent<BoxCollider>().size = new Vector3(620f, 130f, 1f);
            TextMesh word_Label = this.mBuyJewelBtnEventAy[i].GetComponent<TextMesh>("Word_Label_1");
            word_Label.text = TUITextManager.Self.GetUIText(200317).ToHtmlColor("#FFFF00");
            TDynamicTextManager.Self.AddFont(word_Label);
            word_Label = this.mBuyJewelBtnEventAy[i].GetComponent<TextMesh>("Word_Label_2");
            word_Label.text = TUITextManager.Self.GetUIText(200318).ToHtmlColor("#FFFF00");
            TDynamicTextManager.Self.AddFont(word_Label);
        }
    }

    /// <summary>
    /// Moves each row's icon to the same local position.
    /// </summary>
    private void SetWordPosition()
    {
        for (int i = 0; i < this.mMaxCount; i++)
        {
            this.mBuyJewelBtnEventAy[i].GetComponent<UISprite>("Pic").LocalPostion(new Vector3(-284.596f, 47.56834f, -40f));
        }
    }

    /// <summary>
    /// Adds the kind's Count to the player's diamonds and to KeepData.AddDia, then recomputes VIP;
    /// iKind is 1-based.
    /// </summary>
    public void AddJewelCount(byte iKind)
    {
        GManData.AddDimond((int)this.mJewelDataAy[(int)iKind - 1].Count);
        GManData.mPlayer.KeepData.AddDia += (uint)this.mJewelDataAy[(int)iKind - 1].Count;
        GManData.SetVIP();
    }

    /// <summary>
    /// Lays out banners and rows from EverMark bits 2 and 6. With bit 2 unset, rows 0 and 1 hide
    /// and the first banner sits at y -421.3353; if bit 6 is also unset, the second banner shows
    /// below it at -758.4601. With bit 2 set, the first banner and row 1 hide and row 0 shows. Rows
    /// are spaced 130 apart.
    /// </summary>
    public void CloseBanner()
    {
        if (CSystem.cLanguage == "KR")
        {
            this.CloseBannerForKR();
            return;
        }
        if (!GMark.Is(GManData.mPlayer.KeepData.EverMark, 2))
        {
            this.mBuyJewelBtnEventAy[0].gameObject.SetActive(false);
            this.mBuyJewelBtnEventAy[1].gameObject.SetActive(false);
            this.mBannerBtnEvent.transform.parent.localPosition = new Vector3(0f, -421.3353f, 0f);
            if (!GMark.Is(GManData.mPlayer.KeepData.EverMark, 6))
            {
                this.mBannerBtn150Event.transform.parent.gameObject.SetActive(true);
                this.mBannerBtn150Event.transform.parent.localPosition = new Vector3(0f, -758.4601f, 0f);
                for (int i = 2; i < this.mMaxCount; i++)
                {
                    // Rows from index 2 start at y -1000, so i = 2 gives -1000 and i = 3 gives
                    // -1130.
                    this.mBuyJewelBtnEventAy[i].LocalPostion(new Vector3(0f, -1000f - 130 * (float)(i - 2), 0f));
                }
                return;
            }
            this.mBuyJewelBtnEventAy[1].gameObject.SetActive(true);
            this.mBannerBtn150Event.transform.parent.gameObject.SetActive(false);
            // Row 1 is shown again and the list starts at it: i = 1 gives y -521.3353 and i = 2
            // gives -651.3353.
            for (int i = 1; i < this.mMaxCount; i++)
            {
                this.mBuyJewelBtnEventAy[i].LocalPostion(new Vector3(0f, -651.3353f - 130 * (float)(i - 2), 0f));
            }
            return;
        }
        else
        {
            this.mBuyJewelBtnEventAy[1].gameObject.SetActive(false);
            this.mBannerBtnEvent.transform.parent.gameObject.SetActive(false);
            this.mBuyJewelBtnEventAy[0].gameObject.SetActive(true);
            if (!GMark.Is(GManData.mPlayer.KeepData.EverMark, 6))
            {
                this.mBannerBtn150Event.transform.parent.gameObject.SetActive(true);
                this.mBannerBtn150Event.transform.parent.localPosition = new Vector3(0f, -421.3353f, 0f);
                int num = 0;
                // Row 1 is skipped and the other rows are packed: row 0 at -651.3353, row 2 at
                // -781.3353.
                for (int i = 0; i < this.mMaxCount; i++)
                {
                    if (i != 1)
                    {
                        this.mBuyJewelBtnEventAy[i].LocalPostion(new Vector3(0f, -651.3353f - 130 * (float)num, 0f));
                        num++;
                    }
                }
            }
            else
            {
                this.mBuyJewelBtnEventAy[1].gameObject.SetActive(true);
                this.mBannerBtn150Event.transform.parent.gameObject.SetActive(false);
                int num = 0;
                // All rows are listed from y -281: row 0 at -281, row 1 at -411, and so on.
                for (int i = 0; i < this.mMaxCount; i++)
                {
                    this.mBuyJewelBtnEventAy[i].LocalPostion(new Vector3(0f, -281f - 130 * (float)num, 0f));
                    num++;
                }
            }
            // Only this branch and the KR layout reset the drag panel; the bit-2-unset branches
            // return before this point.
            this.mDragPanel.ResetPosition();
            return;
        }
    }

    /// <summary>
    /// Korean layout: both banners are hidden and every row is listed from y -281 in steps of 130.
    /// </summary>
    private void CloseBannerForKR()
    {
        this.mBannerBtnEvent.transform.parent.gameObject.SetActive(false);
        this.mBannerBtn150Event.transform.parent.gameObject.SetActive(false);
        int num = 0;
        for (int i = 0; i < this.mMaxCount; i++)
        {
            this.mBuyJewelBtnEventAy[i].LocalPostion(new Vector3(0f, -281f - 130 * (float)num, 0f));
            num++;
        }
        this.mDragPanel.ResetPosition();
    }

    /// <summary>
    /// Hides both labels on every row and sets its frame sprite. Rows 4, 5 and 6 then show their
    /// labels again while StoredMark bits 1, 2 and 3 are unset, in that pairing, so at least seven
    /// rows are required.
    /// </summary>
    public void CloseFirstRefill()
    {
        for (int i = 0; i < this.mMaxCount; i++)
        {
            this.mBuyJewelBtnEventAy[i].FindChild("Label_1").gameObject.SetActive(false);
            this.mBuyJewelBtnEventAy[i].FindChild("Label_2").gameObject.SetActive(false);
            this.mBuyJewelBtnEventAy[i].FindChild("Word_Label_1").gameObject.SetActive(false);
            this.mBuyJewelBtnEventAy[i].FindChild("Word_Label_2").gameObject.SetActive(false);
            this.mBuyJewelBtnEventAy[i].GetComponent<UISlicedSprite>("WoodFrame").spriteName = "BigBtn";
        }
        if (!GMark.Is(GManData.mPlayer.KeepData.StoredMark, 1))
        {
            this.mBuyJewelBtnEventAy[4].FindChild("Label_1").gameObject.SetActive(true);
            this.mBuyJewelBtnEventAy[4].FindChild("Label_2").gameObject.SetActive(true);
            this.mBuyJewelBtnEventAy[4].FindChild("Word_Label_1").gameObject.SetActive(true);
            this.mBuyJewelBtnEventAy[4].FindChild("Word_Label_2").gameObject.SetActive(true);
            this.mBuyJewelBtnEventAy[4].GetComponent<UISlicedSprite>("WoodFrame").spriteName = "BigBtn";
        }
        if (!GMark.Is(GManData.mPlayer.KeepData.StoredMark, 2))
        {
            this.mBuyJewelBtnEventAy[5].FindChild("Label_1").gameObject.SetActive(true);
            this.mBuyJewelBtnEventAy[5].FindChild("Label_2").gameObject.SetActive(true);
            this.mBuyJewelBtnEventAy[5].FindChild("Word_Label_1").gameObject.SetActive(true);
            this.mBuyJewelBtnEventAy[5].FindChild("Word_Label_2").gameObject.SetActive(true);
            this.mBuyJewelBtnEventAy[5].GetComponent<UISlicedSprite>("WoodFrame").spriteName = "BigBtn";
        }
        if (!GMark.Is(GManData.mPlayer.KeepData.StoredMark, 3))
        {
            this.mBuyJewelBtnEventAy[6].FindChild("Label_1").gameObject.SetActive(true);
            this.mBuyJewelBtnEventAy[6].FindChild("Label_2").gameObject.SetActive(true);
            this.mBuyJewelBtnEventAy[6].FindChild("Word_Label_1").gameObject.SetActive(true);
            this.mBuyJewelBtnEventAy[6].FindChild("Word_Label_2").gameObject.SetActive(true);
            this.mBuyJewelBtnEventAy[6].GetComponent<UISlicedSprite>("WoodFrame").spriteName = "BigBtn";
        }
    }

    /// <summary>
    /// Runs ProcessPurchase on TJewelStoreManager.Self.mUI through MGameSys, so the manager must
    /// already be loaded.
    /// </summary>
    public void Resend_Android(GooglePurchase purchase, bool iNotify)
    {
        MGameSys.DoStartCoroutine(TJewelStoreManager.Self.mUI.ProcessPurchase(purchase, iNotify));
    }
}

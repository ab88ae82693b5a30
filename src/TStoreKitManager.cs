/*
 * Handles in-app purchase plumbing for the jewel store. Init subscribes static handlers to
 * GoogleIABManager events; these move the store UI's mAndroidBuyState through init, query and
 * consume stages and hand successful purchases to ProcessPurchase. A purchase code kept in
 * BuyCode.xml is what gets sent for crediting: ReSendCode signs it with an MD5 hash, and Poster
 * posts it to the web service and acts on the numeric reply. The file is cleared only when the
 * server answers 0 or 2, so a pending code survives restarts and CheckExistCode can offer to
 * resend it.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// The record stored in BuyCode.xml. An empty or null Code means no purchase is waiting to be sent.
/// </summary>
public struct TBuyCode
{
    public string Code;

    public TBuyCode(string iCode)
    {
        Code = iCode;
    }    
}

public static class TStoreKitManager
{
    public const string mPath = "BuyCode.xml";
    /// <summary>
    /// Counts ReSendCode attempts. Poster resets it on any reply that reaches the result switch, so
    /// only consecutive failures add up.
    /// </summary>
    private static int mCount = 0;
    /// <summary>
    /// The raw text of the last reply that reached the result switch.
    /// </summary>
    public static string mWWWStr = null;

    /// <summary>
    /// Each subscription uses +=, so calling Init twice makes every event run its handler twice.
    /// </summary>
    public static void Init()
    {
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    public static void RequstPuductList()
    {
    }

    public static void Buy(int aIdx)
    {
    }

    public static void productListFail(string iFail)
    {
    }

    public static void BuyFail(string iFail)
    {
    }

    public static void BuyCancel(string iFail)
    {
    }

    public static IEnumerator Poster(string strUrl, string strParm)
    {
        Debug.Log(strUrl);
        Debug.Log(strParm.ToByteArray());
        Debug.Log(strParm);
        // Opens the connecting display. Every failure path below closes it, while the success case
        // leaves closing to later code.
        TConnectManager.Self.Open(true);

        WWW aWWW = new WWW(strUrl, strParm.ToByteArray());
        yield return aWWW;
        // A transport error hides the overlay and offers ReSendCode from the message box, so
        // confirming retries with the stored code.
        if (aWWW.error != null && aWWW.error != string.Empty)
        {
            TConnectManager.Self.Close();
            TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200063), TUITextManager.Self.GetUIText(100009), ReSendCode);
            if (aWWW.error == "couldn't connect to host")
            {
                Debug.Log(aWWW.error);
            }
            else
            {
                Debug.Log(aWWW.error);
            }
        }
        else
        {
            // An empty body, or one starting with '<', is treated as no usable reply. No retry is
            // offered, and the stored code stays in the file.
            if (aWWW.text == string.Empty || aWWW.text.Substring(0, 1) == "<")
            {
                TConnectManager.Self.Close();
                TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
                Debug.Log("訊息是空的");
            }
            else
            {
                try
                {
                    mCount = 0;

                    mWWWStr = aWWW.text;

                    Debug.Log(mWWWStr);
                    // The reply is read as an integer result code and dispatched below.
                    int aKind = mWWWStr.ToInt();
                    //Suscess = 0,
                    //購買資料有誤 = 1;
                    //此訂單已存在 = 2;
                    //伺服器維護中 = 3;
                    //儲值失敗 = 4;
                    switch (aKind)
                    {
                        case 0:
                            {
                                Debug.Log("Suscess0");
                                // The stored code is cleared before the receipt request is sent,
                                // so the same code is not resent later.
                                ClearCode();

                                GMsgCommon.Send_GetPlayerData_Msg((ushort)eMsgIDS_WEB_GAME.MSG_ID_RECEIPT_PROC, (byte)eKindGetMessage.PURCHASE, true);
                                break;
                            }
                        case 1:
                            {
                                Debug.Log("1: 購買資料有誤");
                                TConnectManager.Self.Close();
                                TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
                                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
                                break;
                            }
                        case 2:
                            {
                                Debug.Log("2: 此訂單已存在");
                                ClearCode();

                                //2는 가끔 정상적으로 문제없이 실행됬는데도 나오기에 유저 손실 없이 초기화 시켜준다.                    

                                GMsgCommon.Send_GetPlayerData_Msg((ushort)eMsgIDS_WEB_GAME.MSG_ID_RECEIPT_PROC, (byte)eKindGetMessage.PURCHASE_EXIST, true);

                                TConnectManager.Self.Close();
                                TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
                                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200399), TUITextManager.Self.GetUIText(100009), null);

                                break;
                            }
                        // Cases 3 and 4 offer a retry through ReSendCode. Case 1 and unknown codes
                        // do not, but the code stays saved, so CheckExistCode still finds it
                        // later.
                        case 3:
                            {
                                Debug.Log("3: 伺服器維護中");
                                TConnectManager.Self.Close();
                                TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
                                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), ReSendCode);
                                break;
                            }
                        case 4:
                            {
                                Debug.Log("4: 儲值失敗");
                                TConnectManager.Self.Close();
                                TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
                                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), ReSendCode);
                                break;
                            }
                        default:
                            TConnectManager.Self.Close();
                            TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
                            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
                            break;
                    }
                }
                catch (IOException e)
                {
                    TConnectManager.Self.Close();
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
                    if (e.Source != null)
                        Debug.Log(e.Source);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the item list. The two sale lists are requested only while their EverMark bits are
    /// unset in the player's keep data, and then the overlay and connect display are closed.
    /// </summary>
    public static void BuyFinish()
    {
        GMsgCommon.Send_GetPlayerData_Msg((ushort)eMsgIDS_WEB_GAME.MSG_ID_ITEM_GET_ALL);
        if (!GMark.Is(GManData.mPlayer.KeepData.EverMark, (int)(eMark.SHOP_토르_STARTBUNDLE_EVER)))
        {
            GMsgCommon.Send_GetPlayerData_Msg((ushort)eMsgIDS_WEB_GAME.MSG_ID_ITEM_GET_PREMIUM_SALE);
        }
        if (!GMark.Is(GManData.mPlayer.KeepData.EverMark, (int)(eMark.SHOP_기사_EVEN_ADVENTUREBUNDLE)))
        {
            GMsgCommon.Send_GetPlayerData_Msg((ushort)eMsgIDS_WEB_GAME.MSG_ID_ITEM_GET_SALE_DB);
        }

        TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);

        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200043), string.Empty, null);
        TConnectManager.Self.Close();
    }

    public static void ClearCode()
    {
        // Load, modify and save: only Code is blanked and the record is written back to the same
        // path.
        TBuyCode aWrite = XmlSaveLoad<TBuyCode>.LoadXml(mPath);
        aWrite.Code = string.Empty;
        XmlSaveLoad<TBuyCode>.SaveXML(mPath, aWrite);
    }

    public static void ReSendCode()
    {
        // The check runs before the increment, so after four attempts in a row the fifth shows the
        // limit message instead of sending, and resets the count.
        if(mCount > 3)
        {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200400), string.Empty, null);
            mCount = 0;
            return;
        }
        mCount++;

        Debug.Log("ReSendCode");
        TBuyCode aWrite = XmlSaveLoad<TBuyCode>.LoadXml(mPath);
        // The counter has already been incremented when there is no stored code, yet nothing is
        // sent.
        if (aWrite.Code == string.Empty || aWrite.Code == null)
            return;

        string aID = GManData.mPlayer.ManID.ToString();
        // The server number is ManID % 100. For example, ManID 1205 gives 5, the same rule
        // SendGetAuthCode uses.
        string aServerNo = (GManData.mPlayer.ManID % 100).ToString();
        string aDBID = GManData.mDBID.ToString();
        string aKey = aWrite.Code;
        string aMasterKey = "YOUR_MASTER_KEY";
        Debug.Log(aID + "," + aServerNo + "," + aDBID + "," + aKey);
        // The MD5 is taken over the plain concatenation of id, server number, DB id, code and
        // master key. For ManID 1205, DBID 7 and code "abc", the input starts "120557abc". The
        // hash is sent in lowercase.
        string aHash = (aID + aServerNo + aDBID + aKey + aMasterKey).ToMD5();
        Debug.Log(aHash);
        string aMsg = "uid=" + GManData.mPlayer.ManID + "&serverno=" + (GManData.mPlayer.ManID % 100) +
                                                "&flow=" + GManData.mDBID + "&hash=" + aHash.ToLower()
                                                + "&code=" + aWrite.Code;
        // A static class cannot run a coroutine itself, so the request is started on
        // MGameSys.Self.
        MGameSys.Self.StartCoroutine(TStoreKitManager.Poster(CSystem.WebServiceURL, aMsg));

    }

    public static bool CheckExistCode()
    {
        // Returns true only when a code is waiting, and prompts the player with ReSendCode as the
        // confirm action.
        TBuyCode aWrite = XmlSaveLoad<TBuyCode>.LoadXml(mPath);
        if (aWrite.Code == string.Empty || aWrite.Code == null)
            return false;

        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200168), string.Empty, ReSendCode);
        return true;
    }


    //안드로이드용 테스트
    public static void Buy_Android(int aIdx)
    {
        TConnectManager.Self.Open(true);
    }

    public static void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
        // Each IAB event only sets a state on the store UI.
        TJewelStoreManager.Self.mUI.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.InitIABComplete;
    }


    public static void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
        TJewelStoreManager.Self.mUI.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.InitIABFail;
    }

    public static void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log("queryInventorySucceededEvent");
        TJewelStoreManager.Self.mUI.purchases = purchases;
        // Keeps only the SKUs whose productId appears in CSystem.productIdentifier, in that
        // array's order. A duplicate id in either list yields duplicate entries.
        TJewelStoreManager.Self.mUI.skus = new List<GoogleSkuInfo>();
        string[] ids = CSystem.productIdentifier;
        for (int i = 0; i < ids.Length; ++i)
        {
            for (int j = 0; j < skus.Count; ++j)
            {
                if (ids[i] == skus[j].productId)
                {
                    TJewelStoreManager.Self.mUI.skus.Add(skus[j]);
                }
            }
        }

        TJewelStoreManager.Self.mUI.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.QueryComplete;
    }

    //loadInventory() 이후의 호출 
    public static void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
        TJewelStoreManager.Self.mUI.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.QueryFail;
    }

    public static void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
    }

    public static void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);

        // The purchase is handed to the store UI's ProcessPurchase coroutine, which is started
        // through MGameSys.
        MGameSys.DoStartCoroutine(TJewelStoreManager.Self.mUI.ProcessPurchase(purchase, true));
    }

    public static void purchaseFailedEvent(string error, int kind)
    {
        Debug.Log("purchaseFailedEvent: " + error + ",kind:" + kind);
        // A failed purchase closes the connect display and shows a message. The kind value is only
        // logged.
        TConnectManager.Self.Close();
        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
    }

    public static void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        // The consume results are passed on as states for the store UI to act on.
        TJewelStoreManager.Self.mUI.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.ComsumePurchaseComplete;
    }

    public static void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
        TJewelStoreManager.Self.mUI.mAndroidBuyState = MJewelStoreUI.eAndroidBuyState.ComsumePurchaseFail;
    }

}

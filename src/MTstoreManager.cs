/*
 * Bridges a Unity game to an Android in-app payment plugin and forwards completed purchases to the
 * game's backend. Start attaches the thread to JNI, publishes the instance through Self, and
 * fetches the current Unity activity, on which the Call methods invoke PaymentRequest and
 * CommandRequest. The plugin's results come back as strings to CommandComplete and
 * PurchaseComplete. A purchase result is packed into an EReceipt, signed with a hash over player
 * fields and a key, and posted by the Poster coroutine. Poster then reads the backend's numeric
 * reply and either requests fresh player data or shows an error box, some with a resend option.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;

public class MTstoreManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start; CallCommandRequest reads it, so Start must have run first.
    /// </summary>
    public static MTstoreManager Self;

    /// <summary>
    /// Holds the current Unity activity fetched by Initiate, not a separate plugin object; while it
    /// is null, every Call method returns 0 without reaching Java.
    /// </summary>
    public AndroidJavaObject AndroidPlugin;

    //交易訊息
    string strLabelPayment = string.Empty;

    //購買記錄
    string strLabelQuery = string.Empty;

    // App ID
    private string appID = "YOUR_TSTORE_APP_ID";

    //遊戲後端網址
    private string MoneyURL = CSystem.Setting("TStorePayURL");

    //app啟動時進行初始化操作
    void Start()
    {
        // Attaches this thread to the Java VM before Initiate makes JNI calls.
        AndroidJNI.AttachCurrentThread();

        Self = this;

        // The return value is ignored; a failed Initiate just leaves AndroidPlugin null.
        Initiate();
    }

    //app銷毀時銷毀操作加載物件
    void Destroy()
    {
        if (AndroidPlugin != null)
        {
            AndroidPlugin.Dispose();
        }
    }
    /*需要先加載才能進行其他操作*/
    int Initiate()
    {
        // Returns 0 once the current activity is obtained and -1 otherwise.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        if (jc != null)
        {
            AndroidPlugin = jc.GetStatic<AndroidJavaObject>("currentActivity");

            // Only the class handle is released here; the activity object stays in AndroidPlugin
            // until Destroy disposes it.
            jc.Dispose();

            if (AndroidPlugin == null)
            {
                return -1;
            }

            return 0;
        }

        return -1;
    }

    /*Unity Callback*/
    public void CommandComplete(string strParam)
    {
        // Each callback fills its own label and clears the other, so at most one result is held at
        // a time.
        strLabelQuery = "Result of command request = " + strParam;
        strLabelPayment = string.Empty;
        Debug.Log(strLabelQuery);
    }
    public void PurchaseComplete(string strParam)
    {
        strLabelPayment = "Result of payment request = " + strParam;
        strLabelQuery = string.Empty;

        Debug.Log(strLabelPayment);

        // The result is expected as appid|txid|signdata; fewer than three fields throws
        // IndexOutOfRangeException before anything is posted.
        string[] iResult = strParam.Split('|');

        Debug.Log(iResult[2]);

        EReceipt E1 = new EReceipt();

        E1.appid = iResult[0];
        E1.txid = iResult[1];
        E1.signdata = iResult[2];

        // The receipt JSON is URL-escaped before hashing, so the hash covers exactly the text sent
        // in the code field.
        string jsonST = WWW.EscapeURL(JsonConvert.SerializeObject(E1));

        string uid = GManData.mPlayer.ManID.ToString();
        // The server number is the last two digits of the player ID, e.g. ManID 12345 gives uid
        // "12345" and serverno "45".
        string serverno = (GManData.mPlayer.ManID % 100).ToString();
        string flow = GManData.mDBID.ToString();

        string strKey = "YOUR_HASH_KEY";

        Debug.Log(uid + "," + serverno + "," + flow + "," + jsonST);
        // The hash input is uid, serverno, flow, escaped JSON and key joined with no separators;
        // it is uppercased only in the posted form.
        string hash = (uid + serverno + flow + jsonST + strKey).ToMD5();
        Debug.Log(hash);
        // Runs on MGameSys.Self rather than on this component, so the post is tied to that
        // object's lifetime.
        MGameSys.Self.StartCoroutine(Poster(MoneyURL, "uid=" + GManData.mPlayer.ManID + "&serverno=" + GManData.mPlayer.ManID % 100 + "&flow=" + GManData.mDBID + "&hash=" + hash.ToUpper() + "&code=" + (jsonST)));
    }

    public static IEnumerator Poster(string strUrl,string strParm)
    {
        Debug.Log(strUrl);

        Debug.Log(strParm);

        // Opened before the request; every failure branch closes it, but reply 0 leaves it open
        // for the player-data request that follows.
        TConnectManager.Self.Open(true, 3);

        // Passing a byte body makes WWW send a POST with the form string as its payload.
        var wwwH = new WWW(strUrl, Extension.ToByteArray(strParm));

        yield return wwwH;

        // A transport error offers TStoreKitManager.ReSendCode as the retry action in the message
        // box.
        if (wwwH.error != null && wwwH.error != string.Empty)
        {
            TConnectManager.Self.Close();

            TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);

            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200063), TUITextManager.Self.GetUIText(100009), TStoreKitManager.ReSendCode);

            if (wwwH.error == "couldn't connect to host")
            {
                Debug.Log(wwwH.error);
            }
            else
            {
                Debug.Log(wwwH.error);
            }
        }
        else if(wwwH.text == string.Empty || wwwH.text.Substring(0, 1) == ("<"))
        {
            // An empty reply, or one starting with "<" such as an HTML page, counts as a failure;
            // the empty test runs first so Substring never sees an empty string.
            TConnectManager.Self.Close();

            TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);

            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);

            Debug.Log("訊息是空的");
        }
        else
        {
            try
            {
                Debug.Log(wwwH.text);

                // Reply codes: 0 success, 1 bad purchase data, 2 order already exists, 3 server
                // maintenance, 4 top-up failed. Only 3, 4 and transport errors offer ReSendCode.
                int iNo = Extension.ToInt(wwwH.text);

                switch (iNo)
                {
                    case 0:
                        {
                            Debug.Log("Suscess0");
                            // Success hands off to the player-data request without closing
                            // TConnectManager or hiding the black frame.
                            GMsgCommon.Send_GetPlayerData_Msg(15, 1, true);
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
                            // A duplicate order still refreshes player data, passing 2 instead of
                            // 1, then closes and informs the player.
                            GMsgCommon.Send_GetPlayerData_Msg(15, 2, true);

                            TConnectManager.Self.Close();

                            TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);

                            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200399), TUITextManager.Self.GetUIText(100009), null);
                            break;
                        }
                    case 3:
                        {
                            Debug.Log("3: 伺服器維護中");

                            TConnectManager.Self.Close();

                            TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);

                            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), TStoreKitManager.ReSendCode);
                            break;
                        }
                    case 4:
                        {
                            Debug.Log("4: 儲值失敗");

                            TConnectManager.Self.Close();

                            TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);

                            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), TStoreKitManager.ReSendCode);
                            break;
                        }
                    default:
                        {
                            TConnectManager.Self.Close();

                            TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);

                            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
                            break;
                        }
                }
            }
            catch (IOException e)
            {
                // This path closes TConnectManager and shows the message but leaves mBlackFrame as
                // it was.
                TConnectManager.Self.Close();
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
                if (e.Source != null)
                {
                    Debug.Log(e.Source);
                }
            }
        }
    }

    /*Android呼叫的方法*/
    public int CallPaymentRequest(string iProductID)
    {
        if (AndroidPlugin != null)
        {
            // Returns the plugin's code for the payment request, or 0 when AndroidPlugin is null.
            int retCode = AndroidPlugin.Call<int>("PaymentRequest", appID, iProductID);
            Debug.Log("CallPaymentRequestretCode=" + retCode);
            return retCode;
        }

        return 0;
    }

    public static int CallCommandRequest(string iProductID)
    {
        // Static, so it goes through Self; calling it before any Start has run throws
        // NullReferenceException.
        if (Self.AndroidPlugin != null)
        {
            // After the app ID and product ID, passes the fixed command name and 0 as the
            // remaining arguments.
            int retCode = Self.AndroidPlugin.Call<int>("CommandRequest", Self.appID, iProductID, "request_purchase_history", 0);
            Debug.Log("CallCommandRequestretCode=" + retCode);
            return retCode;
        }

        return 0;
    }
}

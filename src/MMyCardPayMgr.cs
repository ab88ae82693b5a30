/*
 * Runs a MyCard top-up in two web round trips with a payment step between them. SendGetAuthCode
 * posts the player and product to the auth URL. Poster is a coroutine that posts the form and
 * routes the reply by its kind byte: 0 goes to GetWebAunthCode, which parses the auth code and
 * calls StartPay, and 1 goes to GetWebPayCompleteMsg. PayCompleted receives the payment result as
 * JSON and, when it reports success, posts the auth code and that raw result to the pay URL with
 * kind 1. The static reply handlers reach instance state only through Self, so StartInit must run
 * before any reply arrives.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.IO;
using System;
using Newtonsoft.Json;

public class MMyCardPayMgr : MMyCardConsole
{
    /// <summary>
    /// Set in StartInit. The static handlers GetWebAunthCode and GetWebPayCompleteMsg dereference
    /// it, so it is null and they fail until Start has run on an instance.
    /// </summary>
    public static MMyCardPayMgr Self;

    #region Instance
    /// <summary>
    /// StartInit can apply this name to the game object, and it is also passed to StartPay.
    /// </summary>
    private string mObjName = "MyCardPayMgr";
    /// <summary>
    /// Passed to StartPay as the sandbox flag. As a static bool it starts as false.
    /// </summary>
    private static bool mSandBoxMode;
    #endregion

    /// <summary>
    /// Both settings are read once, when the class is first initialized. An empty auth URL makes
    /// SendGetAuthCode log and return without posting.
    /// </summary>
    static string sMycardAuth = CSystem.Setting("MyCardAuthURL");
    static string sMycardPay = CSystem.Setting("MyCardPayURL");

    // Use this for initialization
    void Start ()
    {
        StartInit();
    }

    void StartInit()
    {
        mFacServiceId = "YOUR_FAC_SERVICE_ID";
        mKey = "YOUR_MYCARD_KEY";

        Self = this;

        // The object keeps its name only if it is already named after the type. Any other name
        // becomes mObjName, so "Foo" turns into "MyCardPayMgr" while "MMyCardPayMgr" stays as it
        // is.
        if(!GetType().Name.Equals(name))
        {
            name = mObjName;
        }
        // Runs after the credentials and Self are set, so anything it triggers can already use
        // them.
        StartContext();
    }        

    public void SendGetAuthCode(string iProductName, int iAmount)
    {
        string aUrl = string.Empty;
        string aFlow = "1";
        // The server id is the last two decimal digits of the player id. For example, ManID 123457
        // gives "57".
        string aServerId = (GManData.mPlayer.ManID % 100).ToString();

        aUrl = sMycardAuth;

        

        // The values are joined into a form body without escaping, and mCurrency comes from the
        // base class.
        string aParm = "ID=" + GManData.mPlayer.ManID.ToString() +
                              "&ServerId=" + aServerId +
                              "&ProductName=" + iProductName +
                              "&Amount=" + iAmount.ToString() +
                              "&Currency=" + mCurrency +
                              "&flow=" + aFlow;
        Debug.Log(aUrl + aParm);
        // The full URL and parameters are logged before this check, so an empty URL still produces
        // a log line.
        if (aUrl.Length < 1)
            return;
        // Kind 0 makes Poster hand the reply to GetWebAunthCode.
        StartCoroutine(Poster(aUrl, aParm, (byte)0));
    }

    // A method for posting a string in a form
    public static IEnumerator Poster(string strUrl, string strParm, byte iKind)
    {        
        Debug.Log(strUrl);
        Debug.Log(strParm.ToByteArray());
        Debug.Log(strParm);

        // Passing a body makes WWW send a POST. The yield suspends the coroutine until the request
        // finishes.
        WWW aWWW = new WWW(strUrl, strParm.ToByteArray());
        yield return aWWW;
        // Any non-empty transport error shows the failure box and ends the coroutine. Both
        // branches below only log the error text.
        if(aWWW.error != null && aWWW.error != string.Empty)
        {

            MInfoBox.Self.ShowMessage("連線失敗", string.Empty, null);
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
            // An empty body, or one whose first character is '<', is treated as no usable answer.
            // A reply of "<html>…" therefore never reaches a handler.
            if (aWWW.text == string.Empty || aWWW.text.Substring(0, 1) == "<")
            {
                MInfoBox.Self.ShowMessage("網頁無回應", string.Empty, null);
                Debug.Log("訊息是空的");
            }
            else
            {
                try
                {

                    Debug.Log("Web Poster Result : " + aWWW.text);
                }
                catch (IOException e)
                {

                    Debug.Log("取得錯誤");

                    if (e.Source != null)
                        Debug.Log(e.Source);
                }

                // The kind byte chosen by the caller selects the handler. Any value other than 0
                // or 1 is only logged.
                switch (iKind)
                {
                    case 0:
                        GetWebAunthCode(aWWW.text);
                        break;
                    case 1:
                        GetWebPayCompleteMsg(aWWW.text);
                        break;
                }
            }
        }
    }

    public static void GetWebAunthCode(string iResult)
    {
        // Replies shorter than two characters are shown as failures. Anything longer is taken as
        // JSON.
        if (iResult.Length < 2)
        {
            MInfoBox.Self.ShowMessage("取得失敗 : \n" + iResult, string.Empty, null);
            Debug.Log("取得失敗 : \n" + iResult);
        }
        else
        {
            // The parsed object is kept on Self along with its AuthCode, because PayCompleted
            // later sends mAuthCode back to the server.
            Self.mAuthCodeResObj = JsonConvert.DeserializeObject<GetAuthCodeResult>(iResult);
            Self.mAuthCode = Self.mAuthCodeResObj.AuthCode;

            Debug.Log("MyCard AuthCode = " + Self.mAuthCode);
            Self.StartPay(mSandBoxMode, Self.mObjName, Self.mAuthCode);
        }
    }

    public static void GetWebPayCompleteMsg(string iResult)
    {
        // Only a reply that converts to 0 asks the game server to process the receipt. Any other
        // reply is shown to the player in a message box.
        if (iResult.ToInt() == 0)
        {
            GMsgCommon.Send_GetPlayerData_Msg((ushort)eMsgIDS_WEB_GAME.MSG_ID_RECEIPT_PROC, (byte)eKindGetMessage.PURCHASE, true);
        }
        else
        {
            MInfoBox.Self.ShowMessage("儲鑽失敗 : \n" + iResult, string.Empty, null);
        }
        Debug.Log("MyCard Pay Result : " + iResult);
    }

    /// <summary>
    /// Gets the MainID.
    /// </summary>
    /// <returns>
    /// The MainID.
    /// </returns>
    string GetMainID()
    {
        return string.Empty;
    }

    #region MyCard Result
    /// <summary>
    /// Pays the completed.
    /// </summary>
    /// <param name='result'>
    /// Result.
    /// </param>
    public void PayCompleted(string result)
    {
        Debug.Log("MyCard Result Start");
        mPayResult = result;
        mSdkResObj = JsonConvert.DeserializeObject<SDKResult>(mPayResult);
        Debug.Log("MyCard Result = " + mPayResult + "\n ReturnCode : " + mSdkResObj.ReturnCode + "\nmSdkResObj.PayResult : " + mSdkResObj.PayResult);
        // The pay URL is posted only when ReturnCode is "1" and PayResult is "3". Every other
        // combination stays in mPayResult and is only logged.
        if(mSdkResObj.ReturnCode.Equals("1") && mSdkResObj.PayResult.Equals("3"))
        {
            string aUrl = sMycardPay;
            string aParm = "AuthCode=" + mAuthCode +
                "&MyCardResult=" + result;
            Debug.Log(aUrl + aParm);
            if (aUrl.Length < 0)
                return;
            // Kind 1 sends the server's reply to GetWebPayCompleteMsg.
            StartCoroutine(Poster(aUrl, aParm, (byte)1));
        }
    }

    

    /// <summary>
    /// Pays the cancel.
    /// </summary>
    /// <param name='result'>
    /// Result.
    /// </param>
    protected void PayCancel(string result)
    {
        // A cancellation only replaces mPayResult with a marker string. No request is sent.
        mPayResult = "PayCancel";
        Debug.Log("MyCard Result = " + mPayResult);
    }
    #endregion
}

/*
 * Runs a card payment on Android: StartContext loads the native SDK class, then the order fields
 * are filled and GetAuthCode posts them with a SHA-256 hash to get an auth code. On success
 * StartPay hands that code to the SDK. PayCompleted receives the SDK's JSON result and, on a paid
 * result, TradeQuery posts the auth code to confirm the trade and shows the reply in an SDK
 * dialog.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using System.Text;
using System.Security.Cryptography;
using System;

public class MMyCardConsole : MonoBehaviour
{
    protected const string cMyCardAndrdoidClass = "tw.com.mycard.paymentsdk.unity.MyCardSDK";
    /// <summary>
    /// Both URLs are read from settings once, when the class is first used.
    /// </summary>
    protected static readonly string cMyCardGetAuthCodeUrl = CSystem.Setting("MyCardAuthURL");
    protected static readonly string cMyCardGetTreadResUrl = CSystem.Setting("MyCardPayURL");

    /// <summary>
    /// Shared by all instances; stays null until StartContext runs on Android.
    /// </summary>
    protected static AndroidJavaClass mMyCardSDK = null;
    protected static bool mIsSendMode = false;

    /// <summary>
    /// These order fields feed both the posted form and the hash, so they must be set before
    /// GetAuthCode runs.
    /// </summary>
    protected string mAuthCode = null;
    protected string mFacTradeSeq = null;
    protected string mFacServiceId = null;
    protected string mCustomerId = null;
    protected string mProductName = null;
    protected string mAmount = null;
    protected string mCurrency = "TWD";
    protected string mKey = null;
    protected string mItemCode = null;
    protected string mPaymentType = null;
    protected string mErrorMsg = null;
    protected string mPayResult = null;
    protected string mPaymentConfirmResult = null;
    protected string mAccessToken = null;

    protected GetAuthCodeResult mAuthCodeResObj = null;
    protected SDKResult mSdkResObj = null;

    private string tSampleName = "sample";

    protected int mToolBarId = 0;
    protected string[] mToolBarInfo = null;

    protected void StartContext()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        // Creates the Java class only once; later calls reuse the static reference.
        if (mMyCardSDK == null)
        {
            mMyCardSDK = new AndroidJavaClass(cMyCardAndrdoidClass);
        }
    }

    /// <summary>
    /// Needs StartContext to have run on Android first; the bool reaches the SDK as the string
    /// "True" or "False".
    /// </summary>
    protected void StartPay(bool iSendBoxMode, string iObjName, string iAuthCode)
    {
        mMyCardSDK.CallStatic("SetIsTestServer", iSendBoxMode.ToString());
        mMyCardSDK.CallStatic("StartPayment", iObjName, iAuthCode);
    }

    protected string GetHash()
    {
        // Fields are concatenated in this fixed order with the trade type "1" inserted; a null
        // field adds nothing.
        string preHashValue = mFacServiceId + mFacTradeSeq + "1" + mCustomerId + mPaymentType + mItemCode + mProductName + mAmount + mCurrency + mAccessToken + mKey;

        UTF8Encoding byteConvert = new UTF8Encoding();
        byte[] hashValue = (new SHA256Managed()).ComputeHash(byteConvert.GetBytes(preHashValue));

        string line = string.Empty;
        foreach (var v in hashValue)
        {
            // Each byte becomes two lowercase hex digits, so the 32-byte digest gives a
            // 64-character string, e.g. byte 10 gives "0a".
            line += string.Format("{0,0:x2}", v);
        }


        Debug.LogError("Encrypt=" + line);
        return line;
    }

    protected IEnumerator GetAuthCode()
    {
        Debug.LogError("GetAuthCode start");
        WWWForm form = new WWWForm();
        form.AddField("FacServiceId", mFacServiceId);
        form.AddField("FacTradeSeq", mFacTradeSeq);
        form.AddField("CustomerId", mCustomerId);
        form.AddField("ProductName", mProductName);
        form.AddField("Amount", mAmount);
        form.AddField("Currency", mCurrency);
        form.AddField("TradeType", "1");
        // The SandBoxMode field is sent the value of mAccessToken, as is the hash input.
        form.AddField("SandBoxMode", mAccessToken);
        form.AddField("Hash", GetHash());
        form.AddField("PaymentType", mPaymentType);
        form.AddField("ItemCode", mItemCode);

        Debug.Log("From Web :" + form.data);

        WWW getData = new WWW(cMyCardGetAuthCodeUrl, form);

        // Suspends the coroutine until the POST finishes.
        yield return getData;
        Debug.Log("WWW GetData : " + getData.ToString());

        // On a network error this only logs; no payment starts and no dialog appears.
        if (getData.error != null)
        {
            Debug.LogError("getData.error != null:" + getData.error);
        }
        else
        {
            Debug.LogError("getData.error == null:" + getData.text);
            mAuthCodeResObj = JsonConvert.DeserializeObject<GetAuthCodeResult>(getData.text);
            Debug.LogError("getData.error == null:mAuthCodeResObj");
            // Only ReturnCode "1" starts payment; any other code shows the raw response in the SDK
            // dialog instead.
            if (mAuthCodeResObj.ReturnCode.Equals("1"))
            {
                Debug.LogError("StartPay");
                mAuthCode = mAuthCodeResObj.AuthCode;
                StartPay(mIsSendMode, tSampleName, mAuthCode);
            }
            else
            {
                Debug.LogError("jo.Call ShowDia" +
                    "log");
                mMyCardSDK.CallStatic("ShowDialog", "Auth.aspx", getData.text);
            }
        }

        Debug.LogError("GetAuthCode End");
    }

    /// <summary>
    /// Parses the SDK's JSON result; a trade query starts only when ReturnCode is "1" and PayResult
    /// is "3".
    /// </summary>
    protected void PayCompleted(string result)
    {
        mPayResult = result;
        mSdkResObj = JsonConvert.DeserializeObject<SDKResult>(mPayResult);

        if (mSdkResObj.ReturnCode.Equals("1") && mSdkResObj.PayResult.Equals("3"))
        {
            StartCoroutine(TradeQuery());
        }
    }

    /// <summary>
    /// Records cancellation only; no query or dialog follows.
    /// </summary>
    protected void PayCancel(string result)
    {
        mPayResult = "PayCancel";
    }

    /// <summary>
    /// Needs mAuthCode from a successful GetAuthCode, and shows the error text or the server reply
    /// in the SDK dialog.
    /// </summary>
    protected IEnumerator TradeQuery()
    {
        WWWForm form = new WWWForm();

        form.AddField("AuthCode", mAuthCode);
        form.AddField("SandBoxMode", mAccessToken);

        WWW getData = new WWW(cMyCardGetTreadResUrl, form);

        yield return getData;

        if (getData.error != null)
        {
            mMyCardSDK.CallStatic("ShowDialog", "TradeResult.aspx", getData.error);
            Debug.LogError(getData.error);
            yield break;
        }
        else
        {
            Debug.LogError(getData.text);
            mMyCardSDK.CallStatic("ShowDialog", "TradeResult.aspx", getData.text);
        }
    }
}

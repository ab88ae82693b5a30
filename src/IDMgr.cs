/*
 * Runs the account flows against web endpoints: binding, signing in and resetting an account. Each
 * flow is a coroutine that shows the connect indicator, sends a query carrying a yyyyMMddHHmmss
 * stamp and an MD5 checksum, and parses the reply. On success the account and an encrypted
 * "account,password,kind" string are written to Acount.xml or AcountHK.xml, chosen by
 * CSystem.cLanguage, and GetData reloads that record for every later call. AlreadySignUp,
 * AlreadyLocalSign and SetNowAcount decrypt a stored entry and feed it back into GetSignin,
 * setting sIsSetNowAcount first so the success branch knows which screen to advance. The last
 * chosen leader ID is kept in its own file.
 */
using UnityEngine;
using System.Collections;
using System;

public static class GIDMgr {
    /// <summary>
    /// Set by SetNowAcount and cleared by AlreadySignUp and AlreadyLocalSign; GetSignin reads it to
    /// send success to TLoginManager instead of the ID screens.
    /// </summary>
    static bool sIsSetNowAcount = false;
    /// <summary>
    /// Set true by GetSendBlindAcount and false by GetSignin.
    /// </summary>
    public static bool sIsBlindProcess = true;

    /// <summary>
    /// Bind coroutine, to be run through StartCoroutine. On a verified reply it saves the account
    /// as both the current and the local account, then moves the active screen on to server
    /// selection.
    /// </summary>
    public static IEnumerator GetSendBlindAcount(string iAcount, string iPassword, string iKind)  {
        sIsBlindProcess = true;

        if (iKind == "FB") {
            MGameSys.Self.IsFacebookAccount = true;
        }
        else {
            MGameSys.Self.IsFacebookAccount = false;

        }
        TConnectManager.Self.Open();

        // Encodes "@" as %40 for the query string; this encoded form is also what gets stored, and
        // encoding a stored value again changes nothing.
        string aAcount = iAcount.Replace("@", "%40");
        string aPassword = iPassword;
        string aUrl = CSystem.AcountSignUpURL;

        string aOs = "android";
        // Lowercased once here so the query and the checksum use identical text.
        string aAv = CSystem.cDeviceUniqueIdentifier.ToLower();
        string aAp = GSecurity.Encrypt(aPassword);
        string aAs = aAcount + "_" + iKind;
        string aTs = DateTime.Now.ToString("yyyyMMddHHmmss");
        // Checksum mixes stamp slices with the fields: Substring(5,3) is the second month digit
        // plus the day, Substring(8,4) is HHmm, and Substring(0,6) is yyyyMM; any change to the
        // order or the slices changes the MD5 that is sent.
        string aCheckSum = (aTs.Substring(5, 3) + aAv + aTs.Substring(8, 4) + aAs + aAp + aTs.Substring(0, 6)).ToMD5();

        WWW aWWW = new WWW(aUrl + "?av=" + aAv + "&ap=" + aAp + "&as=" + aAs + "&os=" + aOs + "&CheckSum=" + aCheckSum + "&ts=" + aTs);
        yield return aWWW;

        if (aWWW.error != null && aWWW.error != string.Empty) {
            string aError = aWWW.error;
            Debug.Log(aError);
            try {
                aWWW.Dispose();
            }
            catch {
            }


            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200063));
            TConnectManager.Self.Open(false, 3);
            yield break;
        }

        // A reply that contains "Error" or is empty is treated like a network failure; execution
        // then goes on to the Close at the end.
        if (aWWW.text.Contains("Error") || aWWW.text == string.Empty) {
            TConnectManager.Self.Open(false, 3);

            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200063));
        }
        else {
            // Appending "||" guarantees at least three parts, so a bare code such as "5" becomes
            // ["5","",""] and indexes 1 and 2 never throw.
            string[] aDataAy = (aWWW.text + "||").Split('|');

            string aAccount = aDataAy[1];
            string aCheckMD5 = aDataAy[2];
            switch (aDataAy[0]) {
                // Code 0 has no body of its own and falls through to the same success handling as
                // code 1.
                case "0":
                //1 綁定成功
                case "1":

                    // Recomputes the reply checksum from this request's stamp, where
                    // Substring(1,7) is the last three year digits, month and day and
                    // Substring(5,4) is the second month digit, day and first hour digit, plus the
                    // returned account and code; a mismatch aborts before anything is saved.
                    string aMD5 = (aTs.Substring(1, 7) + aAccount + aTs.Substring(5, 4) + aDataAy[0]).ToMD5();
                    if (aMD5 != aCheckMD5) {
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200501));
                        TConnectManager.Self.Close();
                        yield break;
                    }

                    // The returned account must contain an underscore followed by a length. The
                    // decrypted first part is cut after its first five characters to that many
                    // characters, so a length of 8 keeps characters 5 to 12.
                    string[] aAccountAy = aAccount.Split('_');
                    string aUserAcount = GSecurity.Decrypt(aAccountAy[0]).Substring(5, aAccountAy[1].ToInt());

                    var aData = GetData();

                    // Binding replaces both the current and the local entries but leaves the
                    // five-slot history used by sign-in untouched.
                    aData.NowAcount = aAcount;
                    aData.LocalAcount = aAcount;
                    aData.NowCode = GSecurity.Encrypt(aAcount + "," + aPassword + "," + iKind);
                    aData.LocalCode = GSecurity.Encrypt(aAcount + "," + aPassword + "," + iKind);
                    // With SDK direct login nothing is written to disk, though GMsgLogin still
                    // receives the account.
                    if (!CSystem.cUseSdkDirectLogin)
                    {
                        if (CSystem.cLanguage == "HK")
                        {
                            XmlSaveLoad<TIDSetData>.SaveXML(cSignupPathHK, aData);
                        }
                        else
                        {
                            XmlSaveLoad<TIDSetData>.SaveXML(cSignupPath, aData);
                        }
                    }
                    GMsgLogin.SetAccountPassword(aUserAcount.Reverse(), aUserAcount);
                    if (!CSystem.cUseSdkDirectLogin && TLoginManager.Self != null) {
                        TLoginManager.Self.mUI.mUserID.text = aData.NowAcount;
                    }
                    // Only screens that are currently active are advanced; inactive ones are left
                    // as they are.
                    if (CSystem.cUseSdkDirectLogin) {
                        if (TLoginManager.Self != null) TLoginManager.Self.mUI.LoginToSeverSelect();
                    }
                    else {
                        if (TIDSetManager.Self != null && TIDSetManager.Self.mUI.gameObject.activeSelf) {
                            TIDSetManager.Self.mUI.IDSetToSeverList();
                        }
                        if (TIDBindMgr.Self != null && TIDBindMgr.Self.mUI.gameObject.activeSelf) {
                            TIDBindMgr.Self.mUI.IDBlindToSeverList();
                        }
                    }

                    
                    
                    break;

                case "2":

                //CheckSum有誤 請檢查相關參數
                case "3":

                case "4":
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200487) + "(web" + aDataAy[0] + ")");
                    break;

                case "5":
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200505));
                    break;

                case "6":

                case "7":

                case "9":

                case "10":
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200487) + "(web" + aDataAy[0] + ")");
                    break;

                case "8":
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200506));
                    break;


                default:
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200487) + "(" + aDataAy[0] + "錯誤)");

                    break;
            }
        }

        TConnectManager.Self.Close();
    }

    /// <summary>
    /// Sign-in coroutine, to be run through StartCoroutine. On a verified reply the account goes
    /// into the history and the current slot, and the active screen is advanced.
    /// </summary>
    public static IEnumerator GetSignin(string iAcount, string iPassword, string iKind) {
        sIsBlindProcess = false;

        if (iKind == "FB") {
            MGameSys.Self.IsFacebookAccount = true;
        }
        else {
            MGameSys.Self.IsFacebookAccount = false;
        }

        TConnectManager.Self.Open();

        string aUrl = CSystem.AcountSigninURL;
        string aAcount = iAcount.Replace("@", "%40");
        string aPassword = iPassword;

        string aAs = aAcount + "_" + iKind;
        string aTs = DateTime.Now.ToString("yyyyMMddHHmmss");
        // The password is wrapped with HHmm before it and Substring(5,6) after it (second month
        // digit, day, hour, first minute digit), then encrypted, so the ap value changes from
        // minute to minute.
        string aAp = GSecurity.Encrypt(aTs.Substring(8, 4) + aPassword + aTs.Substring(5, 6));
        // The checksum concatenates account_kind, the day from Substring(6,2), the encrypted
        // password and HHmmss from Substring(8,6).
        string aCheckSum = (aAs + aTs.Substring(6, 2) + aAp + aTs.Substring(8, 6)).ToMD5();

        WWW aWWW = new WWW(aUrl + "?as=" + aAs + "&ap=" + aAp + "&ts=" + aTs + "&CheckSum=" + aCheckSum);
        yield return aWWW;

        if (aWWW.error != null && aWWW.error != string.Empty) {
            string aError = aWWW.error;
            Debug.Log(aError);
            try {
                aWWW.Dispose();
            }
            catch {
            }
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200063));
            TConnectManager.Self.Close();
            yield break;
        }

        // Unlike the bind flow, this branch closes the indicator and stops here.
        if (aWWW.text.Contains("Error") || aWWW.text == string.Empty) {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200063));
            TConnectManager.Self.Close();
            yield break;
        }
        else {
            string[] aDataAy = (aWWW.text + "||").Split('|');
            string aAccount = aDataAy[1];
            string aCheckMD5 = aDataAy[2];

            switch (aDataAy[0]) {

                // Here code 0 shows a message instead of sharing the success branch.
                case "0":
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200527));
                    break;

                //1 登入成功
                case "1":
                    string aMD5 = (aTs.Substring(1, 7) + aAccount + aTs.Substring(5, 4) + aDataAy[0]).ToMD5();
                    if (aMD5 != aCheckMD5) {
                        MInfoBox.Self.ShowMessage("非法帳號登入"); 
                        TConnectManager.Self.Close();
                        yield break;
                    }
                    string[] aAccountAy = aAccount.Split('_');
                    string aUserAcount = GSecurity.Decrypt(aAccountAy[0]).Substring(5, aAccountAy[1].ToInt());

                    var aData = GetData();
                    // An account counts as already stored if it is in the history or equals the
                    // local account; in that case no new history slot is used.
                    bool aIsRepeat = false;
                    for (int i = 0; i < aData.AccountAy.Length; i++) {
                        if (aData.AccountAy[i] == aAcount) {
                            aIsRepeat = true;
                            break;
                        }
                    }

                    if (aData.LocalAcount == aAcount)
                    {
                        aIsRepeat = true;
                    }

                    aData.NowAcount = aAcount;

                    // The history is a ring of five entries: write at Idx, advance, then wrap. For
                    // example, Idx 4 stores into slot 4 and becomes 5, then resets to 0, so the
                    // next new account overwrites slot 0.
                    if (!aIsRepeat) {
                        aData.AccountAy[aData.Idx] = aAcount;
                        aData.CodeAy[aData.Idx] = GSecurity.Encrypt(aAcount + "," + aPassword + "," + iKind); 
                        aData.Idx++;
                    }

                    // NowCode is refreshed even for a repeated account, so the latest password and
                    // kind always replace the stored ones.
                    aData.NowCode = GSecurity.Encrypt(aAcount + "," + aPassword + "," + iKind);

                    if (aData.Idx == 5) {
                        aData.Idx = 0;
                    }
                    if (CSystem.cLanguage == "HK") {
                        XmlSaveLoad<TIDSetData>.SaveXML(cSignupPathHK, aData);
                    }
                    else {
                        XmlSaveLoad<TIDSetData>.SaveXML(cSignupPath, aData);
                    }

                    GMsgLogin.SetAccountPassword(aUserAcount.Reverse(), aUserAcount);

                    // When the sign-in was started from SetNowAcount, success goes to
                    // TLoginManager; otherwise whichever ID screens are active move on.
                    if (!sIsSetNowAcount) {
                        if (TIDInputManager.Self != null && TIDInputManager.Self.mUI.gameObject.activeSelf) {
                            TIDInputManager.Self.mUI.IDInputToSeverSelect();
                        }
                        if (TIDSelectManager.Self != null && TIDSelectManager.Self.mUI.gameObject.activeSelf) {
                            TIDSelectManager.Self.mUI.SuccessToLogin();
                        }
                        if (TIDBindMgr.Self != null && TIDBindMgr.Self.mUI.gameObject.activeSelf) {
                            TIDBindMgr.Self.mUI.IDBlindToSeverList();
                        }
                    }
                    else if (sIsSetNowAcount) {
                        TLoginManager.Self.mUI.SuccessToLogin();
                    }

                    // The displayed user ID is refreshed whenever the login manager exists,
                    // whichever path ran above.
                    if(TLoginManager.Self != null) 
                        TLoginManager.Self.mUI.mUserID.text = aData.NowAcount;
                    break;

                case "2":
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200507));
                    break;

                //3	CheckSum有誤 請檢查相關參數
                case "3":

                case "4":
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200487) + "(web" + aDataAy[0] + ")");
                    break;

                case "5":
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200505));
                    break;

                case "6":

                case "7":

                case "9":

                case "10":
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200487) + "(web" + aDataAy[0] + ")");
                    break;

                case "8":
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200506));
                    break;


                default:
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200487) + "(" + aDataAy[0] + "錯誤)");
                    break;

            }
        }

        TConnectManager.Self.Close();
    }

    /// <summary>
    /// Loads the record from the current language's file and replaces null arrays with five empty
    /// slots, so a first run or a reset record can be indexed at once. Each call loads afresh, so
    /// any change must be saved to persist.
    /// </summary>
    public static TIDSetData GetData(){
        TIDSetData aData = CSystem.cLanguage == "HK" ? XmlSaveLoad<TIDSetData>.LoadXml(cSignupPathHK) : XmlSaveLoad<TIDSetData>.LoadXml(cSignupPath);

        if (aData.AccountAy == null) aData.AccountAy = new string[5];
        if (aData.CodeAy == null) aData.CodeAy = new string[5];
        return aData;
    }

    /// <summary>
    /// iIdx must be 0 to 4, and an empty slot does nothing. The stored code splits into account,
    /// password and kind, which are replayed as a sign-in.
    /// </summary>
    public static void AlreadySignUp(int iIdx) {
        var aData = GetData();
        if (aData.AccountAy[iIdx] == null || aData.AccountAy[iIdx] == string.Empty) return;
        string[] aDataSetAy = GSecurity.Decrypt(aData.CodeAy[iIdx]).Split(',');
        sIsSetNowAcount = false;
        MGameSys.Self.StartCoroutine(GetSignin(aDataSetAy[0], aDataSetAy[1], aDataSetAy[2]));
    }

    /// <summary>
    /// Replays the sign-in for the local account, the one last written by a successful bind; it
    /// does nothing when that account is empty.
    /// </summary>
    public static void AlreadyLocalSign()
    {
        var aData = GetData();
        if (aData.LocalAcount == null || aData.LocalAcount == string.Empty) return;
        string[] aDataSetAy = GSecurity.Decrypt(aData.LocalCode).Split(',');
        sIsSetNowAcount = false;
        MGameSys.Self.StartCoroutine(GetSignin(aDataSetAy[0], aDataSetAy[1], aDataSetAy[2]));
    }

    /// <summary>
    /// Sets sIsSetNowAcount so the resulting sign-in reports to TLoginManager. Facebook accounts go
    /// through TIDBindMgr's Facebook bind with kind 1 instead of the stored password.
    /// </summary>
    public static void SetNowAcount() {
        var aData = GetData();
        if (aData.NowAcount == null || aData.NowAcount == string.Empty) return;
        string[] aDataSetAy = GSecurity.Decrypt(aData.NowCode).Split(',');

        sIsSetNowAcount = true;
        if (GIDMgr.GetNowKind() == "FB") {
            TConnectManager.Self.Open();            
            TIDBindMgr.Self.mUI.gameObject.SetActive(true);
            TIDBindMgr.Self.mUI.SetKind(1);
            TIDBindMgr.Self.mUI.FBBindEvent();
        }
        else {
            MGameSys.Self.StartCoroutine(GetSignin(aDataSetAy[0], aDataSetAy[1], aDataSetAy[2]));
        }
    }

    public static string NowUserID() {
        return GetData().NowAcount;
    }

    /// <summary>
    /// Reset coroutine: it sends iRc, the account exactly as given and the device identifier
    /// without lowercasing. The reply is a single integer; only codes 1 and 2 show UI, with
    /// IDInputToIDSet or RestAcount as callbacks, and every other code is only logged.
    /// </summary>
    public static IEnumerator GetResetAcount(string iAcount,int iRc) {
        TConnectManager.Self.Open();
        string aUrl = CSystem.AcountResetURL;
        string aAv = CSystem.cDeviceUniqueIdentifier;

        string aTs = DateTime.Now.ToString("yyyyMMddHHmmss");
        // Substring(3,8) runs from the last year digit to the first minute digit, and
        // Substring(5,8) from the second month digit to the first seconds digit.
        string aChecksum = (aAv + aTs.Substring(3, 8) + iAcount + aTs.Substring(5, 8)).ToMD5();

        WWW aWWW = new WWW(aUrl + "?rc="+iRc +"&av=" + aAv + "&as=" + iAcount + "&ts=" + aTs + "&checkSum=" + aChecksum);
        Debug.Log (aWWW.url);
        yield return aWWW;
        if (aWWW.error != null && aWWW.error != string.Empty) {
            string aError = aWWW.error;
            Debug.Log(aError);
            try {
                aWWW.Dispose();
            }
            catch {
            }
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200063));
            TConnectManager.Self.Close();
            yield break;
        }

        if (aWWW.text.Contains("Error") || aWWW.text == string.Empty) {
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200063));
            TConnectManager.Self.Close();
            yield break;
        }
        // The whole reply text is converted with ToInt, and that number selects the case below.
        int aRec = aWWW.text.ToInt();
        switch (aRec) {
            case 0:
                Debug.Log("0查無對應資料");
                //查無對應資料
                break;
            case 1:
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(10303), string.Empty, TIDInputManager.Self.mUI.IDInputToIDSet);
                break;
            case 2:
                MInfoBox.Self.ShowBox(TUITextManager.Self.GetUIText(10304), TUITextManager.Self.GetUIText(10305), TUITextManager.Self.GetUIText(10306), TIDInputManager.Self.mUI.RestAcount);
                break;
            case 3:
                Debug.Log("3CheckSum有誤");
                //CheckSum有誤
                break;
            case 4:
                Debug.Log("4綁定時間未超過30日");
                //綁定時間未超過30日
                break;
            case 5:
                Debug.Log("5查詢錯誤");
                //查詢錯誤
                break;
            case 6:
                Debug.Log("6解除錯誤");
                //解除錯誤
                break;
            default:
                Debug.Log("其他"+aRec);
                break;
        }
        TConnectManager.Self.Close();

    }

    /// <summary>
    /// Overwrites the record with an empty TIDSetData, clearing the current, local and history
    /// entries; GetData recreates the arrays on the next load.
    /// </summary>
    public static void ResetAocunt() {
        TIDSetData aData = new TIDSetData();
        if (CSystem.cLanguage == "HK")
            XmlSaveLoad<TIDSetData>.SaveXML(cSignupPathHK, aData);
        else
            XmlSaveLoad<TIDSetData>.SaveXML(cSignupPath, aData);
    }

    /// <summary>
    /// Returns the kind, the third field of the decrypted current code, or an empty string when
    /// there is no current account.
    /// </summary>
    public static string GetNowKind()
    {
        TIDSetData aData = GetData();
        if (aData.NowAcount == null || aData.NowCode == string.Empty) return string.Empty;
        string[] aDataSetAy = GSecurity.Decrypt(aData.NowCode).Split(',');
        return aDataSetAy[2];
    }

    /// <summary>
    /// The leader ID lives in its own file, shared across languages, apart from the account
    /// records.
    /// </summary>
    public static int GetLastLeader() {
        return XmlSaveLoad<TLastLeaderData>.LoadXml(cLastLeaderSavePath).LastLeaderID;
    }

    public static void SaveLastLeader(int iID) {
        TLastLeaderData aData;
        aData.LastLeaderID = iID;

        XmlSaveLoad<TLastLeaderData>.SaveXML(cLastLeaderSavePath, aData);
    }

    /// <summary>
    /// Account records are kept per language: HK uses AcountHK.xml and every other language uses
    /// Acount.xml.
    /// </summary>
    const string cSignupPath = "Acount.xml",
                 cSignupPathHK = "AcountHK.xml",
                //for leader item id
                cLastLeaderSavePath = "LastLeader.xml";
}

public static class XmlSaveLoadSet {
    public static string mPath = "GamerBundle";
}

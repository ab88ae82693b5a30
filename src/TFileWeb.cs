/*
 * Loads a table of per-kind web entries from an asset bundle. For the current language it answers
 * whether a kind is open, shown as game UI or shown inline, and it builds a signed URL for that
 * kind. Init creates the shared instance and loads the bundle, and Finish parses the XML into
 * mDataAy and frees the bundle. Every query indexes mDataAy directly by kind, so the queries work
 * only after Finish has run and only with a kind inside the array. Open flags are integers: IsOpen
 * accepts any nonzero value, IsInlineOpen accepts only 2 and IsGameUIOpen accepts only 3.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TFileWeb
{
	/// <summary>
	/// Building any instance replaces the shared Self, so Init's own assignment points at this same
	/// object.
	/// </summary>
	public TFileWeb() { 
		Self = this; 
	}
	//-----------------------------------------------------------------------	
	public static TFileWeb Self;
	/// <summary>
	/// Indexed directly by kind number; stays null until Finish has parsed the bundle.
	/// </summary>
	public TWebSeverData[] mDataAy;
	//-----------------------------------------------------------------------
	public static IEnumerator Init()
	{
		// Yields once before the Self check, so the check and creation happen on a later step of
		// the coroutine, not when it is started.
		yield return true;
		
		// A second Init after a successful one returns without reloading; after Free clears Self,
		// Init loads again.
		if (Self != null) yield break;
		Self = new TFileWeb();

		// Waits for the load coroutine, which hands the loaded objects to Finish.
		yield return MGameSys.Self.StartCoroutine(
			GAssetDLoad.LoadAsset(CBundle.SangoGemWeb, Self.Finish)
			);

    }
	//-----------------------------------------------------------------------
	public static IEnumerator Free()
	{
		yield return true;
						
		// Only the static reference is dropped; code still holding the old instance keeps its
		// mDataAy.
		Self = null;
	}
	//-----------------------------------------------------------------------
	private IEnumerator Finish(UnityEngine.Object[] iBundle)
	{
		yield return true;
		
		// The bundle is released right after parsing, and the parsed array is kept on its own.
		mDataAy = iBundle.XmlToData<TWebSeverData[]>("SangoGemWeb");
        GAssetDLoad.FreeBundle (CBundle.SangoGemWeb);
	}
    //-----------------------------------------------------------------------
    public bool IsOpen(int iKind)
    {
        bool aResult = false;        
        // In debug mode the IsDebugOpen column alone decides the result, whatever the language is.
        if (DefineCenter.sDebugMode)
        {
            if (mDataAy[iKind].IsDebugOpen != 0)
                aResult = true;
            else
                aResult = false;

            return aResult;
        }        

        // Each language code reads its own column. Any nonzero value counts as open, so the values
        // 2 and 3 used by the inline and game UI checks also pass here. An unknown code gives
        // false.
        switch (CSystem.cLanguage)
        {
            case "TW":
                if (mDataAy[iKind].IsTWOpen != 0)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "HK":
                if (mDataAy[iKind].IsHKOpen != 0)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "SC":
                if (mDataAy[iKind].IsSCOpen != 0)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "MA":
                if (mDataAy[iKind].IsMaOpen != 0)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "EN":
                if (mDataAy[iKind].IsENOpen != 0)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "TAI":
                if (mDataAy[iKind].IsTaiOpen != 0)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "KR":
                if (mDataAy[iKind].IsKrOpen != 0)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "ID":
                if (mDataAy[iKind].IsIdOpen != 0)
                    aResult = true;
                else
                    aResult = false;
                break;
            default:
                aResult = false;
                break;
        }

        return aResult;
    }
    //-----------------------------------------------------------------------
    public bool IsGameUIOpen(int iKind)
    {
        bool aResult = false;
        // Only the value 3 counts here. For example, an IsTWOpen of 2 gives false even though
        // IsOpen would report that kind as open.
        switch (CSystem.cLanguage)
        {
            case "TW":
                if (mDataAy[iKind].IsTWOpen == 3)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "HK":
                if (mDataAy[iKind].IsHKOpen == 3)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "SC":
                if (mDataAy[iKind].IsSCOpen == 3)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "MA":
                if (mDataAy[iKind].IsMaOpen == 3)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "EN":
                if (mDataAy[iKind].IsENOpen == 3)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "TAI":
                if (mDataAy[iKind].IsTaiOpen == 3)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "KR":
                if (mDataAy[iKind].IsKrOpen == 3)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "ID":
                if (mDataAy[iKind].IsIdOpen == 3)
                    aResult = true;
                else
                    aResult = false;
                break;
            default:
                aResult = false;
                break;
        }

        // Unlike in IsOpen, the language branch runs first and debug mode then overrides it, so in
        // debug mode the result is IsDebugOpen == 3 alone.
        if (DefineCenter.sDebugMode)
        {
            if (mDataAy[iKind].IsDebugOpen == 3)
                aResult = true;
            else
                aResult = false;
        }

        return aResult;
    }
    //-----------------------------------------------------------------------
    public bool IsInlineOpen(int iKind)
    {
        // Debug mode returns true for every kind without reading the table, so even a kind outside
        // the array passes.
        if (DefineCenter.sDebugMode)
            return true;

        bool aResult = false;
        // Only the value 2 counts as inline, and an unknown language gives false.
        switch (CSystem.cLanguage)
        {
            case "TW":
                if (mDataAy[iKind].IsTWOpen == 2)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "HK":
                if (mDataAy[iKind].IsHKOpen == 2)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "SC":
                if (mDataAy[iKind].IsSCOpen == 2)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "MA":
                if (mDataAy[iKind].IsMaOpen == 2)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "EN":
                if (mDataAy[iKind].IsENOpen == 2)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "TAI":
                if (mDataAy[iKind].IsTaiOpen == 2)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "KR":
                if (mDataAy[iKind].IsKrOpen == 2)
                    aResult = true;
                else
                    aResult = false;
                break;
            case "ID":
                if (mDataAy[iKind].IsIdOpen == 2)
                    aResult = true;
                else
                    aResult = false;
                break;
            default:
                aResult = false;
                break;
        }

        return aResult;
    }
    //-----------------------------------------------------------------------
    public string GetWebUrl(int iKind)
    {        
		string aResult = string.Empty;
        // An unknown language falls back to the TW column here, while the open checks above give
        // false for it.
        switch (CSystem.cLanguage)
        {
            case "TW":
			    aResult = mDataAy[iKind].TW;
                break;
            case "HK":
			    aResult = mDataAy[iKind].HK;
                break;
            case "SC":
			    aResult = mDataAy[iKind].SC;
                break;
            case "EN":
                aResult = mDataAy[iKind].EN;
                break;
            case "MA":
                aResult = mDataAy[iKind].Ma;
                break;
            case "TAI":
                aResult = mDataAy[iKind].Tai;
                break;
            case "KR":
                aResult = mDataAy[iKind].Kr;
                break;
            case "ID":
                aResult = mDataAy[iKind].Id;
                break;
            default:
                aResult = mDataAy[iKind].TW;
                break;
        }
		
        // Debug mode replaces the language URL with DebugUrl, but the query string below is still
        // appended.
        if (DefineCenter.sDebugMode)
		    aResult = mDataAy[iKind].DebugUrl;		
        
		// The starting "pad" is always overwritten by the ViewSize test below: a size above 7.3
		// gives pad, and 7.3 itself or less gives phone.
		string aDevice = "pad";
		// Local time as 14 digits: year (4), month, day, hour, minute, second (2 each). The
		// checksum below takes only the year, month and day parts.
		string aTimestr = DateTime.Now.ToString("yyyyMMddHHmmss");
		string aOS = "android";
		if (GSystem.ViewSize > 7.3)
		    aDevice = "pad";
		else
		    aDevice = "phone";
		
		// The hash input interleaves the ID with the date parts. For ManID 1001 on a phone it is
		// "1001" + year + "phone" + month + "android" + day, and its MD5 hex is lowercased. The
		// hour, minute and second are sent in ts but are not covered by the checksum.
		string aCheckSum = (GManData.mPlayer.ManID + aTimestr.Substring(0,4)
			+ aDevice + aTimestr.Substring(4,2) + aOS + aTimestr.Substring(6,2)).ToMD5().ToLower();
		
		// The query string always starts with "?", so the base URL from the table is expected to
		// carry no query of its own.
		aResult = aResult + "?os=" + aOS + "&device=" + aDevice + "&ID=" + GManData.mPlayer.ManID 
			+ "&checksum=" + aCheckSum + "&ts=" + aTimestr; 
        
		// Logs the full URL, including the ID and checksum.
		Debug.Log(aResult);

        return aResult;
    }
}

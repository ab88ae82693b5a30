/*
 * Loads face-emotion strings keyed by ID and returns one string by body type and face number. Each
 * TFaceEmotionStr row carries four string arrays named LB, MB, LG and MG. FindStr chooses the
 * array by that name and the entry by a face number counted from 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public struct TFaceEmotionStr
{
	public	ushort ID;
	public	string[] LB;
	public	string[] MB;
	public	string[] LG;
	public	string[] MG;

	/// <summary>
	/// Sizes the four arrays at 13, 11, 10 and 10 entries and sets ID to 0.
	/// </summary>
	public TFaceEmotionStr(bool iSet)
	{
		ID = 0;
		LB = new string[13];
		MB = new string[11];
		LG = new string[10];
		MG = new string[10];
	}
}

public class TFacceEmotionStrData
{
	public static TFacceEmotionStrData Self;
	
	public TSortMgr<TFaceEmotionStr> mData;

	public TFacceEmotionStrData()
	{
		Self = this;	
	}
	
	public static IEnumerator Init()
	{
		yield return true;

		if (Self != null) yield break;

		Self = new TFacceEmotionStrData();
		
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.FaceEmotionStr, Self.Finish));
	}
	
	public static IEnumerator Free()
	{
		yield return true;
		Self = null;
	}
	
	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{		
		yield return true;
		
		TFaceEmotionStr[] aDataAry = iBundle.XmlToData<TFaceEmotionStr[]>("SangoGemFaceEmotionStr");		
		GAssetDLoad.FreeBundle(CBundle.FaceEmotionStr);
		
		mData = new TSortMgr<TFaceEmotionStr>();
		
		foreach (TFaceEmotionStr aData in aDataAry)
		{
			if (mData.Add(aData.ID, aData) == -1)
				Debug.Log("FaceEmotionStr ID " + aData.ID + " repeat");
		}
		
	} //function: Finish()  

	/// <summary>
	/// Face 1 reads index 0. An out-of-range face number throws inside the try, where it is caught,
	/// logged and returned as an empty string. An unknown body type also returns empty. For
	/// example, with 11 MB entries, (id, "MB", 11) reads MB[10] while (id, "MB", 12) logs and
	/// returns empty.
	/// </summary>
	public string FindStr(int iID , string iBodyType , int iFaceType)
	{
		TFaceEmotionStr aFace = mData.FindData(iID);

        try
        {
            switch (iBodyType)
            {
                case "LB":
                    return aFace.LB[iFaceType - 1];
                case "MB":
                    return aFace.MB[iFaceType - 1];
                case "LG":
                    return aFace.LG[iFaceType - 1];
                case "MG":
                    return aFace.MG[iFaceType - 1];
                default:
                    return string.Empty;
            }
        }
        catch
        {
            Debug.Log("iBodyType range error:" + iFaceType);
            return string.Empty;
        }
		
	}
} //class: TFacceEmotionStrData

/*
 * Loads per-room fog settings as a plain array and converts one room's row into a TRoomFogSetting.
 * GetRoomFogSetting scans the array in order for the room ID. It turns the stored 0–255 colour
 * channels into Unity's 0–1 range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.fox.sango;
using UnityEngine;

//--                                                                     <<< Room Fog Info >>>
public class TFileRoomFogInfo
{
	public	static	TFileRoomFogInfo	Self;
    
	private	TRoomFogInfo[]				mDataAy;


	public	TFileRoomFogInfo()
	{
		Self = this;
	}


	public	static IEnumerator Init()
	{
		yield return true;

		if (Self != null) yield break;

		Self = new TFileRoomFogInfo();
		
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SangoGemRoomFogInfo, Self.Finish));
	}

	
	public	static	IEnumerator Free()
	{
		yield return true;

		Self = null;
	}

	IEnumerator Finish(UnityEngine.Object[] iBundle)
	{
		yield return true;
		
		mDataAy = iBundle.XmlToData<TRoomFogInfo[]>("SangoGemRoomFogInfo");
        GAssetDLoad.FreeBundle(CBundle.SangoGemRoomFogInfo);
	}

    /// <summary>
    /// 回傳結構裡某個元素的值型態 若沒找到則回傳元素值型態
    /// </summary>
    public TRoomFogSetting GetRoomFogSetting(int iRoomID)
    {
        // With no matching row the result keeps these defaults: fog off, density 0 and white, with
        // curved left unset.
        TRoomFogSetting result;        
        result = new TRoomFogSetting();
        result.isFog = false;
        result.fogDensity = 0.0f;
        result.fogColor = Color.white;

        for (int i = 0; i < mDataAy.Length; i++)
        {
            // The first row with the room ID wins, and later rows with the same ID are never
            // reached.
            if(mDataAy[i].roomId==iRoomID)
            {
                result.isFog = true;
                result.fogDensity = mDataAy[i].fogDensity;               
                // Each channel is divided by 255, so a stored 128 becomes about 0.502.
                result.fogColor = new Color(mDataAy[i].fogColorR / 255.0f, mDataAy[i].fogColorG / 255.0f, mDataAy[i].fogColorB / 255.0f , mDataAy[i].fogColorA / 255.0f);
                result.curved = mDataAy[i].curved;

                break;
            }
            else
            {
                result.isFog = false;
                continue;
            }
        }

        return result;
    }
}

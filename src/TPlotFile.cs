/*
 * Loads one plot, by number, from the bundle named "Plot" plus the number in the Common folder,
 * and keeps it as mNowPlot. Only the number given to the first Init is loaded. A later Init with
 * another number returns early until Free clears Self.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TPlotFile
{
    public static TPlotFile Self;
    public TPlot mNowPlot;
	private int mNowID;

    //-----------------------------------------------------------------------
    public TPlotFile() { 
        Self = this; 
    }
    //-----------------------------------------------------------------------
    public static IEnumerator Init(int iID)
    {
        yield return true;

        if (Self != null) yield break;
        Self = new TPlotFile();

		// The number is stored before loading so that FinishPlot can rebuild the same bundle name
		// to parse and free.
		Self.mNowID = iID;
		
		BundleInfoType aBundleInfo = new BundleInfoType("Plot" + iID.ToString(), (uint)ERsrcTypeFolder.Common);
		
        yield return MGameSys.Self.StartCoroutine(
            GAssetDLoad.LoadAsset(aBundleInfo, Self.FinishPlot)
            );
        }
        //-----------------------------------------------------------------------
        public static IEnumerator Free()
    {
        yield return true;
        Self = null; 
    }
    //-----------------------------------------------------------------------
    private IEnumerator FinishPlot(UnityEngine.Object[] iBundle)
    {
        yield return true;
		// These types are passed along with the asset name to XmlToData, listing the step,
		// soldier, talk and plot types the plot XML is read into.
		Type[] aTypeAy = new Type[]{
			typeof(TStep), typeof(List<TSceneSolder>), typeof(TTalkSolder), typeof(List<TStep>), typeof(TPlot)};
		// Reads Self.mNowID, which is this instance's field because the constructor set Self.
		mNowPlot = iBundle.XmlToData<TPlot>("Plot" + Self.mNowID.ToString(), aTypeAy);
		BundleInfoType aBundleInfo = new BundleInfoType("Plot" + Self.mNowID.ToString(), (uint)ERsrcTypeFolder.Common);
		GAssetDLoad.FreeBundle(aBundleInfo);
    }
	//-----------------------------------------------------------------------
	public TPlot GetPlot(){
		// Stays null until FinishPlot has run.
		return mNowPlot;
	}
}

/*
 * Keeps one payment plugin console. The first instance to wake becomes Self, renames its object
 * when needed and calls FragmentSetOtherInfo; later instances do nothing.
 */
using System;
using UnityEngine;
using FittingData;
using SecurityLib;

public class MSTSPluginConsole : SuperTSPluginManager
{
    public static MSTSPluginConsole Self = null;

    public MSTSPluginConsole()
    {
    }

    private void Awake()
    {
        StartInit();
    }

    private void StartInit()
    { 
        if( Self != null )
        {
            return;
        }

        Self = this;

        if (!GetType().Name.Equals(name))
        {
            name = "SuperTSPlugin";            
        }

        FragmentSetOtherInfo();


    }
    
    public override void FragmentPayResultCallBack(string iMsg)
    {
	    base.FragmentPayResultCallBack(iMsg);
        string[] ia = iMsg.Split('|');

        // After the base handler runs, only the first '|'-separated field is read: 9000 logs
        // success, 8000 logs checking, and anything else is logged as an error.
        if (string.Equals(ia[0], "9000"))
        {
            Debug.Log("Pay Success.");
        }
        else if (string.Equals(ia[0], "8000"))
        {
            Debug.Log("Pay Result Checking.");
        }
        else
        {
            Debug.Log("Other Error : " + ia[0]);
        }     
    }
}

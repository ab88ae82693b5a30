using UnityEngine;

public class SuperTSPluginManager : MonoBehaviour 
{
	public void FragmentSetOtherInfo()
	{
	#if UNITY_ANDROID
		SuperTSPluginAndroid.FragmentSetOtherInfo();
	#endif
	}

	public void FragmentPay(string iTitle, string iDetail, string iPrice, string iExtendInfo, string iNotifyUrl)
	{
	#if UNITY_ANDROID
		SuperTSPluginAndroid.FragmentPayInfo(iTitle, iDetail, iPrice, iExtendInfo, iNotifyUrl);
	#endif
	}

	public virtual void FragmentPayResultCallBack(string iBack)
	{
		string[] tStrs = iBack.Split('|');
		if(string.Equals(tStrs[0],"9000"))
		{
			Debug.Log("Pay Success.");
		}
		else if(string.Equals(tStrs[0],"8000"))
		{
			Debug.Log("Pay Result Checking.");
		}
		else
		{
			Debug.Log("Other Error : "+tStrs[0]);
		}

		string tPutData = string.Empty;
		for(int i=0;i<tStrs.Length;i++)
		{
			tPutData += "From Call Back Word\n" +
					  "Index :" + i +
				              "Data :" + tStrs[i] + "\n";
		}

		Debug.Log(tPutData);
	}
}

/*
 * On start, sets the UI camera aspect to 2:3 on the platforms listed below. Elsewhere, on screens
 * more than 1.51 times taller than they are wide, it raises the UIRoot's manualHeight.
 */
using UnityEngine;

public class UISizeAdj : MonoBehaviour
{
	private UIRoot mRoot;

	// Use this for initialization
	private void Start ()
	{
		float screenHW = (float)Screen.height/(float)Screen.width;

		UIRoot root = base.gameObject.GetComponent<UIRoot>();
		
		if(MPlatformDefine.mPlatform == ePlatform.Android
			|| MPlatformDefine.mPlatform == ePlatform.iPhone5
			|| MPlatformDefine.mPlatform == ePlatform.iphone5C
			|| MPlatformDefine.mPlatform == ePlatform.iphone5S
			|| MPlatformDefine.mPlatform == ePlatform.IOS
			|| MPlatformDefine.mPlatform == ePlatform.iPadUnknow)
		{
			GameObject.Find("UIRoot/Camera").GetComponent<Camera>().aspect = 2f / 3f;
		}
		else
		{

		// For example, a 480x800 screen gives a ratio of 1.67. Both sizes are small, so
		// floor(1280*720/800) = 1152 and floor(1024*600/480) = 1280, and the larger value, 1280,
		// is used.
		if(screenHW>1.51f)
		{
			int hManualHeight = 0;
			int wManualHeight = 0;

			if (Screen.height > 960)
				hManualHeight = Screen.height;
			else
			hManualHeight = Mathf.FloorToInt(1280F*720F/Screen.height);

			if (Screen.width > 640)
				wManualHeight = Screen.height;
			else
			wManualHeight = Mathf.FloorToInt(1024F*600F/Screen.width);

			root.manualHeight = Mathf.Max(hManualHeight,wManualHeight);
		}
		}
	}

}

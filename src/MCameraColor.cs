/*
 * Debug-toggled camera colour grading. Finish builds an inactive holder of LUT textures from the
 * loaded package. SetCameraColor puts one LUT on a camera's Color3Grading component, adding or
 * enabling it, or clears and disables it for CC_Null. TextSetCameraColor picks the camera by scene
 * and map. Finish must run before any non-null filter is set, since SetCameraColor reads the
 * textures from mColorObj.
 */
using System.Collections;
using UnityEngine;

public class MCameraColor : MonoBehaviour 
{	
	#region Inspector
	public bool bOpenGUI;	// open GUI optional
	#endregion	

	#region Private
	private Color3Grading mColor3Grading;	//Scene相機新版3D遊戲
	
	private GameObject mColorObj;			//色鏡obj

	private eCameraColor mCCIndex;		//色鏡編號

	#endregion
	
	void Awake()
	{
	}

	void Update () 
	{
	}	
	
	#region OnGUI 
	void OnGUI()
	{
		if (!DefineCenter.sDebugMode) return;
		
		if (QualitySettings.GetQualityLevel() == 1 && bOpenGUI)
		{
			if (GUI.Button(new Rect(100, 300, 120, 30), "CameraColor"))
			{
				// Steps to the next filter and wraps to CC_Null once the next value would reach
				// CC_Count, so the last filter is followed by none.
				mCCIndex = (((int)mCCIndex +1) >= (int)eCameraColor.CC_Count ? (eCameraColor.CC_Null) : (mCCIndex +1));
				TextSetCameraColor( mCCIndex );
			}
			
			if (GUI.Button(new Rect(230, 300, 50, 30), "Reset"))
			{
				mCCIndex = eCameraColor.CC_Null;
				TextSetCameraColor( mCCIndex );
			}

			string sTitle = "目前色鏡:";
			string sInd = "  編號:";
			switch(mCCIndex)
			{
				case eCameraColor.CC_Null:
					sTitle += "無";
					break;
				case eCameraColor.CC_W0:
					sTitle += "TB005_W0";
					break;
				case eCameraColor.CC_W1:
					sTitle += "TB005_W1";
					break;
				case eCameraColor.CC_W2:
					sTitle += "TB005_W2";
					break;
				case eCameraColor.CC_W3:
					sTitle += "TB005_W3";
					break;
				case eCameraColor.CC_W4:
					sTitle += "TB005_W4";
					break;
			}
			
			GUI.Label(new Rect(100, 330, 250, 20), sTitle + sInd + (byte)mCCIndex);
		}
	}
	#endregion
	
	public void Free()
	{
		Destroy( this.gameObject );
		
		Destroy( mColor3Grading );
		
		Destroy( mColorObj );
	}

	public IEnumerator Finish(Object[] iBundle)
	{
		yield return true;
		
		// The holder is kept inactive; only its TCameraColor list is read, through GetComponent.
		mColorObj = Extension.Build(iBundle, "CameraColor", "CameraColor");
		Extension.AddChild(this, mColorObj );
		mColorObj.SetActive(false);
	}


	public void SetCameraColor(eCameraColor iCCIndex, Camera iParentCamera)
	{
		if (iCCIndex == eCameraColor.CC_Null)
		{
			if (iParentCamera.GetComponent<Color3Grading>())
			{
				mColor3Grading = null;
				iParentCamera.GetComponent<Color3Grading>().LutTexture = null;
				iParentCamera.GetComponent<Color3Grading>().enabled = false;
			}
			
			return;
		}
		
		if (iParentCamera.gameObject.GetComponent<Color3Grading>())
		{
			if (iParentCamera.gameObject.GetComponent<Color3Grading>().enabled == false)
				iParentCamera.gameObject.GetComponent<Color3Grading>().enabled = true;
		}
		else
		{
			iParentCamera.gameObject.AddComponent<Color3Grading>();
		}


		TCameraColor tCCScript = mColorObj.GetComponent<TCameraColor>();			

		mColor3Grading = iParentCamera.gameObject.GetComponent<Color3Grading>();
		// CameraColorAy is sized CC_Count - 1 when the package loads, so filter value v reads slot
		// v - 1.
		mColor3Grading.LutTexture = tCCScript.CameraColorAy[(byte)iCCIndex-1].mColor;
	}
	
	/// <summary>
	/// Enabled Color3Grading to false
	/// </summary>
	public void EnabledColor3Grading()
	{
		if (MGameSys.Self.mCamera3D.GetComponent<Color3Grading>())
		{
			// Clears only the game 3D camera; a grading set on the castle cutscene camera is left
			// as it is.
			mColor3Grading = null;
			MGameSys.Self.mCamera3D.GetComponent<Color3Grading>().LutTexture = null;
			MGameSys.Self.mCamera3D.GetComponent<Color3Grading>().enabled = false;
		}
	}
	

	/// <summary>
	/// Text
	/// </summary>
	public void TextSetCameraColor(eCameraColor iCCIndex)
	{
		Camera tCam;

		// The Game scene and any map other than the castle use the game's 3D camera; the castle
		// uses the child named Camera under the active cutscene object.
		if (MMapChanSys.Self.mScene == EScene.Game)
		{
			tCam = MGameSys.Self.mCamera3D;
		}
		else if (MLobbyMap.sNowMapState == eMap.Castle)
		{
			GameObject tCassObj = TCutsceneMgr.Self.mCutsceneUI.mActiveCRObj.gameObject;
			tCam = Extension.GetComponent<Camera>(tCassObj, "Camera");
		}
		else
		{
			tCam = MGameSys.Self.mCamera3D;
		}

		SetCameraColor(iCCIndex, tCam);
	}

}

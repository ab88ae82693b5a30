using System.Collections;
using UnityEngine;

public class TCameraColorMgr
{
	#region Public
	public static TCameraColorMgr Self;
	
	public MCameraColor mCameraColorUI;
	#endregion

	#region Work
	/// <summary>
	/// Creates the singleton only once, with the grading object that holds the LUTs of CBundle.CameraColor.
	/// </summary>
	public static IEnumerator Init()
	{
		yield return true;
		
		if (Self != null)
			yield break;
		
		Self = new TCameraColorMgr();
		
		Self.mCameraColorUI = new GameObject("CameraColorMgr").AddComponent<MCameraColor>();
		
		yield return MGameSys.Self.StartCoroutine( GAssetDLoad.LoadAsset(CBundle.CameraColor,
					Self.FinishData
					) );
	}

	/// <summary>
	/// The package's prefab lists its LUTs TB005_W0..W4 in filter order (the blank prefab holds no list:
	/// it is given them here), then the grading object is built from it.
	/// </summary>
	private IEnumerator FinishData(Object[] iBundle)
	{
		TCameraColor aColor = ((GameObject)iBundle.Load("CameraColor", typeof(GameObject))).GetComponent<TCameraColor>();
		aColor.CameraColorAy = new TCameraColor.TCameraColorData[(int)eCameraColor.CC_Count - 1];
		for (int i = 0; i < aColor.CameraColorAy.Length; i++)
		{
			aColor.CameraColorAy[i] = new TCameraColor.TCameraColorData();
			aColor.CameraColorAy[i].mColor = (Texture2D)iBundle.Load("TB005_W" + i, typeof(Texture2D));
		}
		yield return MGameSys.Self.StartCoroutine(mCameraColorUI.Finish(iBundle));
	}

	/// <summary>
	/// Frees the UI's objects before clearing the singleton; this does nothing if the singleton was
	/// never created.
	/// </summary>
	public static IEnumerator Free()
	{
		if (Self == null)
			yield break;
		
		yield return true;
		
		if (Self.mCameraColorUI != null)
		{
			Self.mCameraColorUI.Free();
		}
		
		Self = null;
	}
	#endregion

	public bool GetCameraColorUI()
	{
		if (mCameraColorUI == null)
			return false;
		
		return true;
	}
	
	/// <summary>
	/// GameMap.cs
	/// </summary>
	public IEnumerator IEEnabled3DCamera()
	{
		yield return true;
		
		// Runs one frame later and needs both Self and its UI to be set.
		Self.mCameraColorUI.EnabledColor3Grading();
	}
	
	/// <summary>
	/// GUI開關
	/// </summary>
	public void SwitchGUI()
	{
		Self.mCameraColorUI.bOpenGUI = !Self.mCameraColorUI.bOpenGUI;
	}
}

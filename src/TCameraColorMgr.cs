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
	/// Creates the singleton only once; its UI field stays null until something assigns it.
	/// </summary>
	public static IEnumerator Init()
	{
		yield return true;
		
		if (Self != null)
			yield break;
		
		Self = new TCameraColorMgr();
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

using System.Collections;
using UnityEngine;

public class TParticleMgr
{
	#region Public
	public static TParticleMgr Self;
	
	public MParticle mParticleUI;
	#endregion

	#region Work
	/// <summary>
	/// When weather is turned off, Self is never created, so callers must check it for null.
	/// </summary>
	public static IEnumerator Init()
	{
		if (PuzzleConst.IsWeatherOpen == false)
			yield break;
		
		yield return true;
		
		if (Self != null)
			yield break;
		
		Self = new TParticleMgr();
		
		Self.mParticleUI = new GameObject("ParticleMgr").AddComponent<MParticle>();
		
		// Finish runs as the bundle callback, so the particle holder does not exist until this
		// load completes.
		yield return MGameSys.Self.StartCoroutine( GAssetDLoad.LoadAsset(CBundle.WParticle,
					new GAssetDLoad.TOnAssetBundle(Self.mParticleUI.Finish)
					) );			
	}

	public static IEnumerator Free()
	{
		if (Self == null)
			yield break;
		
		yield return true;
		
		if (Self.mParticleUI != null)
		{
			Self.mParticleUI.Free();
		}
		
		Self = null;
	}
	#endregion

	public bool GetParticleUI()
	{
		if (mParticleUI == null)
			return false;
		
		return true;
	}
	
	/// <summary>
	/// GUI開關
	/// </summary>
	public void SwitchGUI()
	{
		// This throws if Init exited early or the UI has already been freed.
		Self.mParticleUI.bOpenGUI = !Self.mParticleUI.bOpenGUI;
	}
}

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
					Self.FinishData
					) );			
	}

	/// <summary>
	/// The package's prefab lists one effect a weather, each named after it (WP_Rain...), in weather order (the
	/// blank prefab holds no list: it is given them here), then the weather object is built from it.
	/// </summary>
	private IEnumerator FinishData(Object[] iBundle)
	{
		TParticle aParticle = ((GameObject)iBundle.Load("WeatherParticle", typeof(GameObject))).GetComponent<TParticle>();
		aParticle.ParticleAy = new TParticle.TParticleData[(int)eWeatherParticle.WP_RedEnvelope];
		for (int i = 0; i < aParticle.ParticleAy.Length; i++)
		{
			aParticle.ParticleAy[i] = new TParticle.TParticleData();
			aParticle.ParticleAy[i].mParticle = (GameObject)iBundle.Load(((eWeatherParticle)(i + 1)).ToString(), typeof(GameObject));
		}
		yield return MGameSys.Self.StartCoroutine(mParticleUI.Finish(iBundle));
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

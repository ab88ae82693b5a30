/*
 * Debug-toggled weather effects. Finish builds an inactive holder whose TParticle lists one prefab
 * per weather. SetParticle destroys the current effect, instantiates the chosen prefab under a
 * camera and starts its particle systems, while TextSetParticle supplies the camera and offset.
 * OnGUI, SetParticle and TextSetParticle return early when weather is off in PuzzleConst or the
 * component is destroyed. The static mWeather holds a weather value that Finish reapplies when it
 * runs during ToLobby and the value is non-zero.
 */
using System.Collections;
using UnityEngine;

//天氣
public enum eWeatherParticle
{
	WP_Null,			//0無天氣
	WP_Leaf_Green,		//1綠葉
	WP_Cloudy,			//2霧
	WP_Rain,			//3雨
	WP_Snow,			//4雪
	WP_Storm,			//5沙塵暴
	WP_Leaf_Trash,		//6枯葉
	WP_Sakura,			//7櫻花
	WP_BigRain,			//8大雨
	WP_Clover,			//9四葉草
	WP_Firefly,			//10螢火
	WP_FireWork,		//11煙火
	WP_Flower,			//12紅花
	WP_GhostFire,		//13鬼火
	WP_Lightning1,		//14小閃電
	WP_Lightning2,		//15大閃電
	WP_Maple,			//16楓葉
	//17
	WP_Ice,
	//18
	WP_Bullions,
	//19	
	WP_RedEnvelope,
}	
	
public class MParticle : MonoBehaviour 
{	
	#region Inspector
	public bool bOpenGUI;	// open GUI optional
	#endregion	

	#region Private
	private GameObject mParticle;
	
	private GameObject mParticleObj;

	private eWeatherParticle mWPIndex;			//編號
	#endregion
	
	#region Public 
	// Weather public
	public static byte mWeather = 0;			//系統最後天氣	
	#endregion	

	void Update () 
	{
	}
	
	#region OnGUI 
	void OnGUI()
	{		
		// Unity's overloaded == treats a destroyed component as null, so this catches calls that
		// arrive after the object is destroyed.
		if (this == null)
			return;
		
		if (PuzzleConst.IsWeatherOpen == false)
			return;
		
		if (QualitySettings.GetQualityLevel() == 1 && bOpenGUI)
		{
			if (GUI.Button(new Rect(100, 240, 120, 30), "Weather"))
			{
				// Wraps at 20, the member count of eWeatherParticle: from WP_RedEnvelope (19), the
				// next press gives WP_Null (0).
				mWPIndex = (((int)mWPIndex +1) >= 20 ? (eWeatherParticle.WP_Null) : (mWPIndex +1));
				
				TextSetParticle( mWPIndex );
			}
			
			if (GUI.Button(new Rect(230, 240, 50, 30), "Reset"))
			{
				mWPIndex = eWeatherParticle.WP_Null;
				TextSetParticle( mWPIndex );
			}

			string sTitle = "目前粒子:";
			string sInd = "  編號:";
			if (mParticle != null)
				sTitle += mParticle.name;
			
			switch(mWPIndex)
			{
				case eWeatherParticle.WP_Null:
					sTitle += "無";
					break;
				case eWeatherParticle.WP_Leaf_Green:
					sTitle += "(落葉)";
					break;
				case eWeatherParticle.WP_Cloudy:
					sTitle += "(霧)";
					break;
				case eWeatherParticle.WP_Rain:
					sTitle += "(下雨)";
					break;
				case eWeatherParticle.WP_Snow:
					sTitle += "(下雪)";
					break;
				case eWeatherParticle.WP_Storm:
					sTitle += "(沙塵)";
					break;
				case eWeatherParticle.WP_Leaf_Trash:
					sTitle += "(枯葉)";
					break;
				case eWeatherParticle.WP_Sakura:
					sTitle += "(櫻花)";
					break;
				case eWeatherParticle.WP_BigRain:
					sTitle += "(大雨)";
					break;
				case eWeatherParticle.WP_Clover:
					sTitle += "(四葉草)";
					break;
				case eWeatherParticle.WP_Firefly:
					sTitle += "(螢火)";
					break;
				case eWeatherParticle.WP_FireWork:
					sTitle += "(煙火)";
					break;
				case eWeatherParticle.WP_Flower:
					sTitle += "(花瓣)";
					break;
				case eWeatherParticle.WP_GhostFire:
					sTitle += "(鬼火)";
					break;
				case eWeatherParticle.WP_Lightning1:
					sTitle += "(小閃電)";
					break;
				case eWeatherParticle.WP_Lightning2:
					sTitle += "(大閃電)";
					break;
				case eWeatherParticle.WP_Maple:
					sTitle += "(楓葉)";
					break;
				case eWeatherParticle.WP_Ice:
					sTitle += "(冰)";
					break;
				case eWeatherParticle.WP_Bullions:
					sTitle += "(元寶)";
					break;
				case eWeatherParticle.WP_RedEnvelope:
					sTitle += "(紅包)";
					break;

			}
			
			GUI.Label(new Rect(100, 270, 250, 20),  sTitle +sInd + (byte)mWPIndex);
		}
	}
	#endregion
	
	public void Free()
	{
		Destroy( this.gameObject );
		Destroy( mParticle );
		Destroy( mParticleObj );
	}

	public IEnumerator Finish(Object[] iBundle)
	{
		yield return true;

		// The holder stays inactive; SetParticle only reads its TParticle list and instantiates
		// copies.
		mParticleObj = Extension.Build(iBundle, "WeatherParticle", "WeatherParticle");
		Extension.AddChild(this, mParticleObj );
		mParticleObj.SetActive(false);
		
		//系統天氣
		if (MMapChanSys.Self.mScene == EScene.ToLobby && mWeather != 0)
		{
			// Skipped for zero, since zero is WP_Null and would set no effect.
			TextSetParticle( (eWeatherParticle)mWeather );
		}
	}


	/// <summary>
	/// 設定特效
	/// </summary>	
	public void SetParticle(eWeatherParticle iPIndex, Camera iParentCamera, Vector3 iPos)
	{
		if (this == null)
			return;
		
		if (PuzzleConst.IsWeatherOpen == false)
			return;
		
		//先Destroy的手機上才可以用
		if (mParticle != null)
		{
			DestroyImmediate( mParticle );
			mParticle = null;
		}
		
		//index為0 則無天氣
		if (iPIndex == eWeatherParticle.WP_Null)
			return;


		TParticle tParticleScript = mParticleObj.GetComponent<TParticle>();

		// ParticleAy has 19 slots and no entry for WP_Null; slot i holds the prefab named after
		// weather i + 1, so WP_Rain (3) reads slot 2.
		int nIndex = (byte)iPIndex-1;
		mParticle = Instantiate(tParticleScript.ParticleAy[nIndex].mParticle) as GameObject;
	

		// In the editor only, each material whose shader name contains custom (in any case) or
		// echoLogin gets the shader of the same name that Shader.Find returns in the running
		// editor.
		if (UnityEngine.Application.isEditor)
		{
			ParticleRenderer[] ParticleArray = mParticle.GetComponentsInChildren<ParticleRenderer>(true);
			foreach(ParticleRenderer Particle in ParticleArray)
			{
				foreach (Material mat in Particle.materials)//該物件指定的材質
				{
					if (mat.shader.name.ToLower().Contains("custom") || mat.shader.name.Contains("echoLogin"))
						mat.shader = Shader.Find(mat.shader.name);
					
				}
			}
		}
		
		// The effect is attached to the camera rather than to this object, which is why Free
		// destroys it separately.
		Extension.AddChild(iParentCamera.gameObject, mParticle);
		
		mParticle.transform.localPosition = iPos;
		
		// 避免粒子系統PlayOnAwake沒指定
		ParticleSystem[] PSArray = mParticle.GetComponentsInChildren<ParticleSystem>();
		if (PSArray!=null)
		{
			foreach(ParticleSystem PS in PSArray)
				PS.Play();
		}
	}
	
	/// <summary>
	/// Text
	/// </summary>
	public void TextSetParticle(eWeatherParticle iWPIndex)
	{
		if (this == null)
			return;
		
		if (PuzzleConst.IsWeatherOpen == false)
			return;
		
		// Both branches take the game 3D camera.
		Camera tCam;
		
		if (MMapChanSys.Self.mScene == EScene.Game)
		{
			tCam = MGameSys.Self.mCamera3D;
		}
		else
		{
			tCam = MGameSys.Self.mCamera3D;
		}
		
		// The effect sits at local (0, 0, 2), two units along the camera's forward axis.
		SetParticle(iWPIndex, tCam, new Vector3(0.0f, 0.0f, 2.0f));
	}
	
	/// <summary>
	/// Counts the prefab slots, 19 once the package is loaded; it needs Finish to have built
	/// mParticleObj.
	/// </summary>
	public int GetArrayLength() 
	{
		TParticle tParticleScript = mParticleObj.GetComponent<TParticle>();
		return tParticleScript.ParticleAy.Length;
	}
}

/*
 * Holds the weather prefabs; slot i belongs to weather value i + 1.
 */
using UnityEngine;

public class TParticle : MonoBehaviour
{
	#region Inspector
	public TParticleData[]	ParticleAy;
	#endregion	
	#region Inner class
	[System.Serializable]
	public class TParticleData
	{
		public GameObject mParticle;
	}
	#endregion
}

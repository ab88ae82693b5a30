using System.Collections;
using UnityEngine;

/// <summary>
/// The lobby's 3D map: which map is shown (sNowMapState) and its ground object, rebuilt on a map change. The
/// map art is not part of the project, so the ground is a blank object named after the map.
/// </summary>
public class MLobbyMap : MonoBehaviour
{
	public static MLobbyMap Self;
	public static eMap sNowMapState = eMap.Normal;

	public GameObject mMapObj;

	void Awake()
	{
		Self = this;
	}

	/// <summary>
	/// Leaves the map shown and builds iMap's.
	/// </summary>
	public IEnumerator ChangeMap(eMap iMap)
	{
		if (mMapObj != null)
			Destroy(mMapObj);
		sNowMapState = iMap;
		mMapObj = new GameObject("Map" + iMap);
		gameObject.AddChild(mMapObj);
		Debug.Log("MLobbyMap.ChangeMap " + iMap);
		yield return null;
	}
}

using UnityEngine;

/// <summary>
/// The login's 3D map, behind the login screens: the ground (mMapObj) on which the lords of the character
/// creation stand. The map art is not part of the project, so the ground is a blank object.
/// </summary>
public class TLoginMap : MonoBehaviour
{
	public static TLoginMap Self;
	public GameObject mMapObj;

	void Awake()
	{
		Self = this;
		mMapObj = gameObject;
	}

	void OnDestroy()
	{
		Self = null;
	}
}

/*
 * Holds the LUT textures read by MCameraColor, one per non-null filter.
 */
using UnityEngine;

public class TCameraColor : MonoBehaviour
{
	#region Inspector
	public TCameraColorData[]	CameraColorAy;
	#endregion	
	#region Inner class
	[System.Serializable]
	public class TCameraColorData //色鏡
	{
		public Texture2D mColor;
	}
	#endregion
}

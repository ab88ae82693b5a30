using UnityEngine;

/// <summary>
/// 鏡頭調色顏色的類型
/// </summary>
public enum eCameraColor
{
	/// <summary>
	/// CC_Count equals the number of real entries plus the null one, so it can size arrays.
	/// </summary>
	CC_Null,
	CC_W0,
	CC_W1,
	CC_W2,
	CC_W3,
	CC_W4,
    CC_Count
}

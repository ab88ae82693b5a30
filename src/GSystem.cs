using UnityEngine;

/// <summary>
/// Device information.
/// </summary>
public static class GSystem
{
	/// <summary>
	/// Screen density of a device that reports none.
	/// </summary>
	private const float cDpi = 160f;

	/// <summary>
	/// The screen's diagonal in inches.
	/// </summary>
	public static float ViewSize
	{
		get { return Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / cDpi; }
	}
}

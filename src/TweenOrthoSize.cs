/*
 * Animates a camera's orthographic size between two values through UITweener's factor.
 */
using UnityEngine;

/// <summary>
/// Tween the camera's size.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/Tween/Orthographic Size")]
public class TweenOrthoSize : UITweener
{
	/// <summary>
	/// OnUpdate blends these linearly, e.g. from 5, to 10 at factor 0.25 gives 5*0.75+10*0.25 =
	/// 6.25.
	/// </summary>
	public float from;
	public float to;

	Camera mCam;

	/// <summary>
	/// Fetches the camera once and caches it for later calls.
	/// </summary>
	public Camera cachedCamera { get { if (mCam == null) mCam = camera; return mCam; } }

	public float orthoSize
	{
		get
		{
			return cachedCamera.orthographicSize;
		}
		set
		{
			cachedCamera.orthographicSize = value;
		}
	}

	/// <summary>
	/// Tween's update function.
	/// </summary>

	override protected void OnUpdate (float factor, bool isFinished) { cachedCamera.orthographicSize = from * (1f - factor) + to * factor; }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenOrthoSize Begin (GameObject go, float duration, float to)
	{
		TweenOrthoSize comp = UITweener.Begin<TweenOrthoSize>(go, duration);
		// Starts from the camera's current size, so the tween continues from wherever it is now.
		comp.from = comp.orthoSize;
		comp.to = to;

		// A zero or negative duration jumps straight to the end value and disables the tweener.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

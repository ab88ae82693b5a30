using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the object it is on (the 3D camera, for the guild boss's stomp and fall) and then puts it back
/// where it was.
/// </summary>
public class MObjectShake_2 : MonoBehaviour
{
	/// <summary>
	/// Shakes iCount times, each for iTime seconds: every frame the object is set off its place by up to
	/// iRange on each axis, a range that is multiplied by iDamp each second, so the shake dies down.
	/// </summary>
	public void Play(int iCount, float iRange, float iTime, float iDamp)
	{
		StartCoroutine(Shake(iCount, iRange, iTime, iDamp));
	}

	private IEnumerator Shake(int iCount, float iRange, float iTime, float iDamp)
	{
		Vector3 aOrigin = transform.localPosition;
		for (int i = 0; i < iCount; i++)
		{
			for (float aTime = 0; aTime < iTime; aTime += Time.deltaTime)
			{
				float aRange = iRange * Mathf.Pow(iDamp, aTime);
				transform.localPosition = aOrigin + new Vector3(Random.Range(-aRange, aRange), Random.Range(-aRange, aRange), Random.Range(-aRange, aRange));
				yield return null;
			}
		}
		transform.localPosition = aOrigin;
	}
}

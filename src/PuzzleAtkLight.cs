using System.Collections;
using UnityEngine;

/// <summary>
/// An attack light of one element that flies from a player to the boss (MGuildBossUI.LightAttackBoss).
/// </summary>
public class PuzzleAtkLight : MonoBehaviour
{
	public ePuzzleElement mElement;

	/// <summary>
	/// Moves from iFrom to iTo in iSecond along a quadratic Bezier curve bowed upward by half the distance.
	/// </summary>
	public IEnumerator DoBezierMove(Vector3 iFrom, Vector3 iTo, float iSecond)
	{
		Vector3 aCtrl = (iFrom + iTo) * 0.5f + Vector3.up * (Vector3.Distance(iFrom, iTo) * 0.5f);
		for (float aTime = 0f; aTime < iSecond; aTime += Time.deltaTime)
		{
			float t = aTime / iSecond;
			transform.position = Vector3.Lerp(Vector3.Lerp(iFrom, aCtrl, t), Vector3.Lerp(aCtrl, iTo, t), t);
			yield return null;
		}
		transform.position = iTo;
	}
}

/*
 * Plays the object's default animation two and a half seconds after it starts.
 */
using System.Collections;
using UnityEngine;

public class Test01 : MonoBehaviour
{

	private void Start()
	{
		base.StartCoroutine(PlayAnim());
	}

	private IEnumerator PlayAnim()
	{
		yield return new WaitForSeconds(2.5f);

		base.animation.Play();
	}

}

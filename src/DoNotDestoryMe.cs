/*
 * Keeps the object carrying this component alive when a new scene loads.
 */
using System;
using UnityEngine;

public class DoNotDestoryMe : MonoBehaviour
{
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Update()
	{
	}

}

/*
 * A behaviour whose GUI callback draws nothing.
 */
using UnityEngine;

public class TestUC : MonoBehaviour
{
	private void OnGUI()
	{
	}
}

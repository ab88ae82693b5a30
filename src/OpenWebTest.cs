/*
 * Builds the path of a local index.htm under the persistent data folder; its GUI callback draws
 * nothing.
 */
using UnityEngine;

public class OpenWebTest : MonoBehaviour
{
	private bool on;

	private Vector2 pos;

	private string mUrl;

	private void Awake()
	{
		this.mUrl = Application.persistentDataPath + GAssetDLoad.sSavePath + "/index.htm";
	}

	private void OnGUI()
	{
	}
}

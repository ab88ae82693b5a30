using UnityEngine;

/// <summary>
/// The download panel: downloaded size and file count.
/// </summary>
public class MLoadInfoUI : MonoBehaviour
{
	public void Show(string iSizeText, string iCountText)
	{
		this.GetComponent<TextMesh>("Size").text = iSizeText;
		this.GetComponent<TextMesh>("Count").text = iCountText;
	}
}

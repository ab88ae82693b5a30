using UnityEngine;

/// <summary>
/// Applies the specified color to the label every frame.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(UIWidget))]
public class AnimatedColor : MonoBehaviour
{
	UILabel mLabel;
	public Color color = Color.white;
	
	void Awake ()
	{
		mLabel = GetComponent<UILabel>();
	}

	void Update ()
	{
		mLabel.color = color;
	}
}

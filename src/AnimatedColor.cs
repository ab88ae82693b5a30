/*
 * Every frame, overwrites the required UIWidget's color with the color field, also in edit mode.
 */
using UnityEngine;

/// <summary>
/// Applies the specified color to the widget every frame.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(UIWidget))]
public class AnimatedColor : MonoBehaviour
{
	UIWidget mWidget;
	public Color color = Color.white;
	
	void Awake ()
	{
		mWidget = GetComponent<UIWidget>();
	}

	void Update ()
	{
		mWidget.color = color;
	}
}

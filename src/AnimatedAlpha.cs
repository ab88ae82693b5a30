/*
 * Copies the public alpha field onto any UIWidget and UIPanel on this object every frame, so
 * animating that field changes their transparency.
 */
using UnityEngine;

/// <summary>
/// Makes the alpha of a widget or panel animatable by driving it from a plain float field.
/// </summary>

public class AnimatedAlpha : MonoBehaviour
{
	UIWidget mWidget;
	UIPanel mPanel;

	public float alpha = 1f;

	void Awake()
	{
		mWidget = GetComponent<UIWidget>();
		mPanel = GetComponent<UIPanel>();
		// Applies alpha once at startup so the first frame already shows the field's value.
		Update();
	}

	void Update()
	{
		if (mWidget != null) mWidget.alpha = alpha;
		if (mPanel != null) mPanel.alpha = alpha;
	}
}

// Stand-in for NGUI 2.x input components: button messages, event listener, button feedback, text input and slider.
using UnityEngine;

// Sends functionName to target (or its own object) when the host's touch event matches the trigger.
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	void OnDoubleClick() { if (trigger == Trigger.OnDoubleClick) Send(); }
	void OnPress(bool isPressed) { if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }
	void OnHover(bool isOver) { if (trigger == (isOver ? Trigger.OnMouseOver : Trigger.OnMouseOut)) Send(); }

	void Send()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		Send((target != null ? target : gameObject).transform);
	}

	void Send(Transform t)
	{
		t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		if (includeChildren) foreach (Transform c in t) Send(c);
	}
}

// Raises its delegates when the host sends the matching touch event.
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = NGUIFind.On<UIEventListener>(go);
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

// Press and hover feedback (colour, offset, scale) is only seen on screen; these keep just their enabled state.
public class UIButtonColor : MonoBehaviour { }

public class UIButton : UIButtonColor { }

public class UIButtonOffset : MonoBehaviour { }

public class UIButtonScale : MonoBehaviour { }

// Holds the text the host types; one input at a time is selected, and then UICamera.inputHasFocus is set.
public class UIInput : MonoBehaviour
{
	static UIInput sSelected;
	public UILabel label;
	public int maxChars;
	public string defaultText = "";
	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars);
			UpdateLabel();
		}
	}

	public bool selected
	{
		get { return sSelected == this; }
		set
		{
			if (value) sSelected = this;
			else if (sSelected == this) sSelected = null;
			UICamera.inputHasFocus = sSelected != null;
			UpdateLabel();
		}
	}

	void OnSelect(bool isSelected) { selected = isSelected; }
	void OnDisable() { if (selected) selected = false; }
	void UpdateLabel() { if (label != null) label.text = mText.Length == 0 && !selected ? defaultText : mText; }
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float sliderValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

// Stand-in for NGUI 2.x widgets, panel, root and camera: they keep text, font, sprite, colour, depth and clipping; draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	UIPanel mPanel;

	public float alpha { get { return color.a; } set { color.a = value; } }

	// The panel that draws this widget: the nearest UIPanel up the parent chain.
	public UIPanel panel
	{
		get
		{
			for (Transform t = transform; mPanel == null && t != null; t = t.parent) mPanel = NGUIFind.On<UIPanel>(t.gameObject);
			return mPanel;
		}
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont font;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite { }

public class UIAtlas : MonoBehaviour { }

public class UIFont : MonoBehaviour { }

public class UIDrawCall
{
	public enum Clipping { None, HardClip, AlphaClip, SoftClip }
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public UIDrawCall.Clipping clipping;
	public Vector4 clipRange;

	// Rebuilds the draw calls in NGUI; nothing is drawn here.
	public void Refresh() { }
}

// Scales its object so that manualHeight UI units span the screen height, as NGUI's fixed-size root does.
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	void Awake() { Update(); }
	void Update()
	{
		float s = 2f / Mathf.Max(manualHeight, 1);
		transform.localScale = new Vector3(s, s, s);
	}
}

// Does no input of its own: the host sends OnPress/OnClick to the touched object. inputHasFocus is set while a UIInput is selected.
public class UICamera : MonoBehaviour
{
	public static bool inputHasFocus;
}

static class NGUIFind
{
	// The component on the object, without the blank-placeholder rule that adds a missing one.
	internal static T On<T>(GameObject go) where T : Component { return (T)go.GetComponent(typeof(T), false); }
}

// Stand-in for NGUI 2.x tweens: UITweener advances a factor over frames; position, scale, rotation, alpha and colour follow it.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	float mFactor, mDir = 1f, mStartTime;
	bool mBegun;

	protected abstract void OnUpdate(float factor, bool isFinished);

	void Update()
	{
		if (!mBegun) { mBegun = true; mStartTime = Time.time + delay; }
		if (Time.time < mStartTime) return;
		// NGUI's UITweener can step by unscaled real time through its ignoreTimeScale field; this
		// stub has no such field and always steps by Time.deltaTime.
		mFactor += mDir * (duration > 0f ? Time.deltaTime / duration : 1f);

		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.FloorToInt(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = Mathf.Clamp01(2f - mFactor); mDir = -mDir; }
			else if (mFactor < 0f) { mFactor = Mathf.Clamp01(-mFactor); mDir = -mDir; }
		}
		else if (mDir > 0f ? mFactor >= 1f : mFactor <= 0f)
		{
			// Disabled before the callbacks, so a callback may start the tween again.
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (onFinished != null) onFinished(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			return;
		}
		Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor), h = Mathf.PI * 0.5f;
		switch (method)
		{
			case Method.EaseIn: f = 1f - Mathf.Cos(f * h); break;
			case Method.EaseOut: f = Mathf.Sin(f * h); break;
			case Method.EaseInOut: f = 0.5f - 0.5f * Mathf.Cos(f * Mathf.PI); break;
			case Method.BounceIn: f = 1f - Bounce(1f - f); break;
			case Method.BounceOut: f = Bounce(f); break;
		}
		OnUpdate(f, isFinished);
	}

	// Falls to 1 and bounces back three times, each bounce lower.
	static float Bounce(float f)
	{
		if (f < 1f / 2.75f) return 7.5625f * f * f;
		if (f < 2f / 2.75f) { f -= 1.5f / 2.75f; return 7.5625f * f * f + 0.75f; }
		if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return 7.5625f * f * f + 0.9375f; }
		f -= 2.625f / 2.75f;
		return 7.5625f * f * f + 0.984375f;
	}

	public void Play(bool forward)
	{
		mDir = forward ? 1f : -1f;
		enabled = true;
	}

	public void Reset()
	{
		mBegun = false;
		mFactor = mDir < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void Toggle() { Play(mFactor <= 0f); }

	// Gets or adds T on go and runs it once, forward from its start, with no callbacks.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = NGUIFind.On<T>(go);
		if (comp == null) comp = go.AddComponent<T>();
		comp.mBegun = false;
		comp.mFactor = 0f;
		comp.mDir = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}

	internal static T Begun<T>(T comp, float duration) where T : UITweener
	{
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}

	internal static float Lerp(float a, float b, float f) { return a + (b - a) * f; }
	internal static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { position = Lerp(from, to, factor); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		return Begun(comp, duration);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { scale = Lerp(from, to, factor); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
		return Begun(comp, duration);
	}
}

// from and to are Euler angles; the angles themselves are interpolated, so 0 to 180 turns half a circle.
public class TweenRotation : UITweener
{
	public Vector3 from, to;

	public Quaternion rotation { get { return transform.localRotation; } set { transform.localRotation = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { transform.localEulerAngles = Lerp(from, to, factor); }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = comp.rotation.eulerAngles;
		comp.to = rot.eulerAngles;
		return Begun(comp, duration);
	}
}

// Drives the alpha of the widget on its object, or else of the panel.
public class TweenAlpha : UITweener
{
	/// <summary>
	/// NGUI's TweenAlpha also has a static Begin(go, duration, alpha); this stub has none.
	/// </summary>
	public float from = 1f, to = 1f;

	public float alpha
	{
		get
		{
			UIWidget w = NGUIFind.On<UIWidget>(gameObject);
			UIPanel p = NGUIFind.On<UIPanel>(gameObject);
			return w != null ? w.alpha : p != null ? p.alpha : 0f;
		}
		set
		{
			UIWidget w = NGUIFind.On<UIWidget>(gameObject);
			if (w != null) w.alpha = value;
			else { UIPanel p = NGUIFind.On<UIPanel>(gameObject); if (p != null) p.alpha = value; }
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { alpha = Lerp(from, to, factor); }
}

// Drives the colour of the widget on its object.
public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	public Color color
	{
		get { UIWidget w = NGUIFind.On<UIWidget>(gameObject); return w != null ? w.color : Color.white; }
		set { UIWidget w = NGUIFind.On<UIWidget>(gameObject); if (w != null) w.color = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		color = new Color(Lerp(from.r, to.r, factor), Lerp(from.g, to.g, factor), Lerp(from.b, to.b, factor), Lerp(from.a, to.a, factor));
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		return Begun(comp, duration);
	}
}

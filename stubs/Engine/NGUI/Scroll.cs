// Stand-in for NGUI 2.x scrolling and layout: draggable panel, drag contents, grid and spring panel.
using System.Collections.Generic;
using UnityEngine;

// The host has no drag input, so the contents stay where the game puts them.
public class UIDraggablePanel : MonoBehaviour
{
	// Stops a spring still moving the panel; there is no drag to undo.
	public void ResetPosition()
	{
		SpringPanel spring = NGUIFind.On<SpringPanel>(gameObject);
		if (spring != null) spring.enabled = false;
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

// Lays its children out in rows (Horizontal) or columns (Vertical) of maxPerLine cells, by localPosition.
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool hideInactive = true;

	void Start() { Reposition(); }

	public void Reposition()
	{
		var list = new List<Transform>();
		foreach (Transform t in transform) if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, cellHeight * -y, z) : new Vector3(cellWidth * y, cellHeight * -x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

// Springs the panel's localPosition toward target, keeping the clip area in place, then calls onFinished.
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;
	bool mBegun;

	void Update()
	{
		if (!mBegun) return;
		Vector3 from = transform.localPosition;
		Vector3 to = from + (target - from) * (1f - (float)System.Math.Exp(-strength * Time.deltaTime));
		bool done = (target - to).sqrMagnitude < 1e-4f;
		if (done) to = target;
		transform.localPosition = to;
		UIPanel panel = NGUIFind.On<UIPanel>(gameObject);
		if (panel != null)
		{
			Vector4 clip = panel.clipRange;
			clip.x -= to.x - from.x;
			clip.y -= to.y - from.y;
			panel.clipRange = clip;
		}
		if (done)
		{
			mBegun = false;
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = NGUIFind.On<SpringPanel>(go);
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.mBegun = true;
		sp.enabled = true;
		return sp;
	}
}

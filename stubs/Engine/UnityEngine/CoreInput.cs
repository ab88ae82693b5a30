// Stand-in for Unity's Input, Screen and immediate-mode GUI. The host feeds them: a touch on an object for one
// frame (Input.Touch), a key pressed and released (Input.PressKey), a tap on a GUI button's caption (GUI.sTapped).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static GameObject sTouched;
		static readonly List<Touch> sTouches = new List<Touch>();
		static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>(), sUp = new HashSet<KeyCode>(), sNextUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return sTouches.Count; } }
		public static Touch GetTouch(int iIndex) { return sTouches[iIndex]; }
		public static bool GetKeyDown(KeyCode iKey) { return sDown.Contains(iKey); }
		public static bool GetKeyUp(KeyCode iKey) { return sUp.Contains(iKey); }

		// A touch that begins on this frame at the middle of the screen, whose ray hits iTarget's collider.
		public static void Touch(GameObject iTarget)
		{
			sTouched = iTarget;
			mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
			sTouches.Add(new Touch { position = mousePosition, phase = TouchPhase.Began });
		}

		// The key goes down on the next frame and up on the one after.
		public static void PressKey(KeyCode iKey) { sDown.Add(iKey); sNextUp.Add(iKey); }

		internal static void EndFrame()
		{
			sTouches.Clear();
			sTouched = null;
			sUp.Clear();
			foreach (KeyCode k in sDown) if (sNextUp.Remove(k)) sUp.Add(k);
			sDown.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	// Draws nothing: it keeps the captions shown on this frame, and a button is pressed on the frame that the host
	// taps its caption.
	public static class GUI
	{
		public static readonly List<string> sShown = new List<string>();
		public static string sTapped;

		public static void Box(Rect iRect, string iText) { sShown.Add(iText); }
		public static void Label(Rect iRect, string iText) { sShown.Add(iText); }
		public static bool Button(Rect iRect, string iText) { sShown.Add(iText); return iText == sTapped; }
	}
}

// Stands in for the Unity player: it creates the first scene's root object with MGameSys, runs the frames of
// the stand-in player loop and reads typed input from stdin, one command a line (tap, type, touch, key, wait,
// dump, quit; see README.md). It holds no game logic: all of that is in src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

static class Program
{
	static void Main()
	{
		new GameObject("GameSys").AddComponent<MGameSys>();
		PlayerLoop.Step();
		string aLine;
		while (!PlayerLoop.sQuit && (aLine = System.Console.ReadLine()) != null)
		{
			aLine = aLine.Trim();
			if (aLine.Length == 0 || aLine.StartsWith("#")) continue;
			if (aLine == "quit") break;
			try { Run(aLine); }
			catch (Exception e) { Say("error: " + e.Message); }
		}
	}

	// Runs one command, then the frames that apply its effect.
	static void Run(string iLine)
	{
		int aCut = iLine.IndexOf(' ');
		string aCmd = aCut < 0 ? iLine : iLine.Substring(0, aCut), aArg = aCut < 0 ? "" : iLine.Substring(aCut + 1).Trim();
		switch (aCmd)
		{
			case "tap":
				GameObject aGo = Find(aArg, !GUI.sShown.Contains(aArg));
				if (aGo == null && GUI.sShown.Contains(aArg)) GUI.sTapped = aArg; // the GUI.Button returns true next frame
				else if (Active(aGo, aArg))
				{
					// As NGUI's UICamera does on a press and release over the object.
					aGo.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
					aGo.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
					aGo.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				}
				PlayerLoop.Step();
				break;
			case "type":
				int aSpace = aArg.IndexOf(' ');
				string aPath = aSpace < 0 ? aArg : aArg.Substring(0, aSpace);
				UIInput aInput = null;
				if ((aGo = Find(aPath)) != null)
					foreach (UIInput i in aGo.GetComponentsInChildren<UIInput>(true)) if (i.gameObject == aGo) { aInput = i; break; }
				if (aGo != null && aInput == null) Say("error: no UIInput on " + aPath);
				if (aInput != null) aInput.text = aSpace < 0 ? "" : aArg.Substring(aSpace + 1);
				PlayerLoop.Step();
				break;
			case "touch":
				if (Active(aGo = Find(aArg), aArg)) Input.Touch(aGo);
				PlayerLoop.Step();
				break;
			case "key":
				KeyCode aKey;
				if (!Enum.TryParse(aArg, out aKey)) { Say("error: unknown key " + aArg); break; }
				Input.PressKey(aKey);
				PlayerLoop.Step(); // down
				PlayerLoop.Step(); // up
				break;
			case "wait":
				float aSeconds;
				if (float.TryParse(aArg, NumberStyles.Float, CultureInfo.InvariantCulture, out aSeconds))
					// A millisecond of real time a frame lets the network's answers come in.
					for (float t = 0f; t < aSeconds - 0.0001f; t += PlayerLoop.cStep) { PlayerLoop.Step(); System.Threading.Thread.Sleep(1); }
				else Say("error: bad seconds " + aArg);
				break;
			case "dump": Dump(); break;
			default: Say("error: unknown command " + aCmd); break;
		}
	}

	static bool Active(GameObject iGo, string iPath)
	{
		if (iGo != null && !iGo.activeInHierarchy) Say("error: not active " + iPath);
		return iGo != null && iGo.activeInHierarchy;
	}

	// A path from a scene root ("Root/Child/Leaf"), walking the children by name (never creating one), or else an
	// object name anywhere; "PATH#N" takes the N-th active match in hierarchy order. Without #N a path prefers its
	// first active match and a name must be unique among the active objects. Prints the error and returns null when none matches.
	static GameObject Find(string iPath, bool iReport = true)
	{
		int aCut = iPath.LastIndexOf('#'), aNth;
		if (aCut <= 0 || !int.TryParse(iPath.Substring(aCut + 1), NumberStyles.None, CultureInfo.InvariantCulture, out aNth) || aNth < 1) aNth = 0;
		else iPath = iPath.Substring(0, aCut);
		List<GameObject> aHits = Hits(iPath, aNth > 0, out bool aByName), aActive = aHits.FindAll(x => x.activeInHierarchy);
		if (aNth > 0 && aNth <= aActive.Count) return aActive[aNth - 1];
		if (aNth > 0) { if (iReport) Say("error: not found " + iPath + "#" + aNth + " (" + aActive.Count + " active)"); }
		else if (aByName && aActive.Count > 1) Say("error: ambiguous " + iPath);
		else if (aHits.Count > 0) return aActive.Count > 0 ? aActive[0] : aHits[0];
		else if (iReport) Say("error: not found " + iPath);
		return null;
	}

	// The objects that a path names, in hierarchy order: those at the path from a scene root (any child of the name at
	// each step), or else, and always for a bare name when iAnywhere, the objects of that name anywhere (oByName).
	static List<GameObject> Hits(string iPath, bool iAnywhere, out bool oByName)
	{
		string[] aNames = iPath.Split('/');
		var aNodes = new List<Transform>();
		if (aNames.Length > 1 || !iAnywhere)
		{
			foreach (GameObject aRoot in PlayerLoop.Roots()) if (aRoot.name == aNames[0]) aNodes.Add(aRoot.transform);
			for (int i = 1; i < aNames.Length; i++)
			{
				var aNext = new List<Transform>();
				foreach (Transform aNode in aNodes)
					for (int c = 0; c < aNode.childCount; c++) if (aNode.GetChild(c).name == aNames[i]) aNext.Add(aNode.GetChild(c));
				aNodes = aNext;
			}
		}
		if (oByName = aNodes.Count == 0)
			foreach (GameObject aRoot in PlayerLoop.Roots())
				foreach (Transform aT in aRoot.GetComponentsInChildren<Transform>(true)) if (aT.name == iPath) aNodes.Add(aT);
		return aNodes.ConvertAll(x => x.gameObject);
	}

	// The "screen": each active object that shows text, a slider's value, a sprite or a particle system (the weather at the
	// lobby camera), with its path (and #N when several active objects share it), then the immediate-mode GUI.
	static void Dump()
	{
		foreach (GameObject aRoot in PlayerLoop.Roots())
		{
			if (!aRoot.activeInHierarchy) continue;
			var aLines = new Dictionary<GameObject, StringBuilder>();
			var aOrder = new List<GameObject>();
			foreach (Component aC in aRoot.GetComponentsInChildren<Component>(false))
			{
				string aShow = aC is UILabel ? ((UILabel)aC).text : aC is TextMesh ? ((TextMesh)aC).text
					: aC is UIInput ? ((UIInput)aC).text : aC is UniWebView && ((UniWebView)aC).visible ? "web: " + ((UniWebView)aC).text : aC is UISlider ? "value=" + ((UISlider)aC).sliderValue.ToString("0.00", CultureInfo.InvariantCulture) : aC is UISprite && !string.IsNullOrEmpty(((UISprite)aC).spriteName) ? "sprite=" + ((UISprite)aC).spriteName : aC is ParticleSystem ? "particle" : null;
				if (string.IsNullOrEmpty(aShow) || (aC is Behaviour && !((Behaviour)aC).enabled)) continue;
				if (!aLines.TryGetValue(aC.gameObject, out StringBuilder aSb))
				{
					string aPath = PathOf(aC.transform);
					List<GameObject> aSame = Hits(aPath, true, out _).FindAll(x => x.activeInHierarchy); // numbered as PATH#N finds them
					aLines[aC.gameObject] = aSb = new StringBuilder(aSame.Count > 1 ? aPath + "#" + (aSame.IndexOf(aC.gameObject) + 1) : aPath);
					aOrder.Add(aC.gameObject);
				}
				aSb.Append(' ').Append(aShow.Replace("\n", "\\n"));
			}
			foreach (GameObject aGo in aOrder) Say(aLines[aGo].ToString());
		}
		foreach (string aCaption in GUI.sShown) Say("gui: " + aCaption);
		Say("--");
	}

	// The host's own output goes to stdout (src has a Console class of its own, and Debug.Log writes to stderr).
	static void Say(string iText) { System.Console.WriteLine(iText); }

	static string PathOf(Transform iT) { return iT.parent == null ? iT.name : PathOf(iT.parent) + "/" + iT.name; }
}

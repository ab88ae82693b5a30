// Stand-in for Unity's legacy Animation: clips are named states that play for their length (1 second unless set)
// and stop or loop by wrap mode; nothing is animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationState
	{
		public string name;
		public float time, length = 1f, speed = 1f;
		public WrapMode wrapMode;
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		[NonSerialized] readonly List<AnimationState> mStates = new List<AnimationState>();
		WrapMode mWrap;

		// Setting it sets every state's wrap mode too.
		public WrapMode wrapMode { get { return mWrap; } set { mWrap = value; foreach (AnimationState s in mStates) s.wrapMode = value; } }

		// Creates the state when it is missing.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = mStates.Find(x => x.name == name);
				if (s == null) mStates.Add(s = new AnimationState { name = name, wrapMode = mWrap });
				return s;
			}
		}

		public bool isPlaying { get { return mStates.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { return mStates.Exists(s => s.enabled && s.name == name); }

		// Plays the first (default) clip.
		public bool Play() { return Play(mStates.Count > 0 ? mStates[0].name : ""); }

		// All clips share one layer, so both modes stop the others. A clip already playing goes on from where it is.
		public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState p = this[name];
			foreach (AnimationState s in mStates) if (s != p && s.enabled) { s.enabled = false; s.time = 0; }
			p.enabled = true;
			return true;
		}

		public void Stop() { foreach (AnimationState s in mStates) { s.enabled = false; s.time = 0; } }

		void Update()
		{
			foreach (AnimationState s in mStates)
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				if (s.wrapMode == WrapMode.Loop) { if (s.length > 0) s.time = (s.time % s.length + s.length) % s.length; }
				else if (s.wrapMode <= WrapMode.Once && (s.time >= s.length || s.time < 0)) { s.enabled = false; s.time = 0; }
			}
		}
	}
}

// Stand-in for the Unity player loop: runs frames of a fixed time step (Start, Update, Invoke, coroutines,
// LateUpdate, OnGUI, end of frame, destroys), and Time, coroutines and their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>
		/// Every frame advances game time by exactly this step in this stub. Unity's deltaTime
		/// follows the real length of each frame instead.
		/// </summary>
		public const float cStep = 1f / 30f;
		public static bool sQuit;
		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<TInvoke> sInvokes = new List<TInvoke>();
		static readonly List<Coroutine> sRoutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
		internal static string sLoadLevel;

		internal class TInvoke { public MonoBehaviour mOwner; public string mMethod; public float mTime, mRepeat; }

		// The root objects of the scene, in creation order (what the host looks paths up from).
		public static List<GameObject> Roots() { return sObjects.FindAll(x => x.transform.parent == null && !x.mAsset); }

		public static void Run(float iSeconds) { for (float t = 0f; t < iSeconds - 0.0001f; t += cStep) Step(); }

		public static void Step()
		{
			Time.sFrame++;
			// Real time advances by the fixed step here, not by the wall clock that Unity's
			// realtimeSinceStartup reports. So with timeScale 1, realtimeSinceStartup always
			// equals time in this stub.
			Time.sRealTime += cStep;
			Time.deltaTime = cStep * Time.timeScale;
			Time.sTime += Time.deltaTime;
			foreach (Behaviour b in Active()) if (!b.mStarted && b.isActiveAndEnabled)
				{
					b.mStarted = true;
					if (b is MonoBehaviour && FindMethod(b.GetType(), "Start", 0) is MethodInfo aStart && typeof(IEnumerator).IsAssignableFrom(aStart.ReturnType))
						StartCoroutine((MonoBehaviour)b, (IEnumerator)Invoke(b, aStart, null));
					else Call(b, "Start");
				}
			// This stub never sends FixedUpdate. Unity calls FixedUpdate on its own fixed
			// timestep, before Update.
			foreach (Behaviour b in Active()) if (b.isActiveAndEnabled) Call(b, "Update");
			foreach (TInvoke aInv in sInvokes.ToArray())
			{
				if (aInv.mTime > Time.sTime || aInv.mOwner.mDestroyed) continue;
				if (aInv.mRepeat < 0f) sInvokes.Remove(aInv); else aInv.mTime += aInv.mRepeat;
				Call(aInv.mOwner, aInv.mMethod); // as in Unity, also on a disabled or inactive owner
			}
			Resume(false);
			foreach (Behaviour b in Active()) if (b.isActiveAndEnabled) Call(b, "LateUpdate");
			GUI.sShown.Clear();
			foreach (Behaviour b in Active()) if (b.isActiveAndEnabled) Call(b, "OnGUI");
			GUI.sTapped = null;
			Resume(true);
			Input.EndFrame();
			if (sLoadLevel != null)
			{
				sLoadLevel = null;
				foreach (GameObject aGo in Roots()) if (!aGo.mKeep) Object.Destroy(aGo);
			}
			foreach (var aPair in sDestroyQueue.ToArray())
				if (aPair.Value <= Time.sTime) { sDestroyQueue.Remove(aPair); DestroyNow(aPair.Key); }
		}

		static List<Behaviour> Active()
		{
			var aList = new List<Behaviour>();
			foreach (GameObject aGo in sObjects.ToArray())
				if (aGo.activeInHierarchy) foreach (Component aC in aGo.mComps) if (aC is Behaviour) aList.Add((Behaviour)aC);
			return aList;
		}

		public static void DestroyNow(Object iObj)
		{
			if ((object)iObj == null || iObj.mDestroyed) return;
			GameObject aGo = iObj as GameObject;
			if (aGo != null)
			{
				foreach (Transform aChild in aGo.transform.mChildren.ToArray()) DestroyNow(aChild.gameObject);
				foreach (Component aC in aGo.mComps.ToArray()) if (!(aC is Transform)) DestroyNow(aC);
				Transform aT = aGo.transform;
				if (aT.mParent != null) aT.mParent.mChildren.Remove(aT);
				aT.mDestroyed = aGo.mDestroyed = true;
				sObjects.Remove(aGo);
				return;
			}
			Component aComp = iObj as Component;
			if (aComp == null || aComp is Transform) { iObj.mDestroyed = true; return; }
			aComp.mDestroyed = true;
			if (aComp is Behaviour aB) { aB.Sync(); if (aB.mAwoken) Call(aB, "OnDestroy"); }
			sRoutines.RemoveAll(x => x.mOwner == aComp);
			sInvokes.RemoveAll(x => x.mOwner == aComp);
			aComp.gameObject.mComps.Remove(aComp);
		}

		// Calls a message method (any access level) with no argument, or with iValue when it takes one.
		internal static bool Call(Component iTarget, string iMethod, object iValue = null, bool iHasValue = false)
		{
			MethodInfo aM = iHasValue ? FindMethod(iTarget.GetType(), iMethod, 1) ?? FindMethod(iTarget.GetType(), iMethod, 0) : FindMethod(iTarget.GetType(), iMethod, 0);
			if (aM == null) return false;
			object aRet = Invoke(iTarget, aM, aM.GetParameters().Length == 1 ? new[] { iValue } : null);
			if (aRet is IEnumerator && iTarget is MonoBehaviour) StartCoroutine((MonoBehaviour)iTarget, (IEnumerator)aRet);
			return true;
		}

		static object Invoke(Component iTarget, MethodInfo iMethod, object[] iArgs)
		{
			try { return iMethod.Invoke(iTarget, iArgs); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			catch (ArgumentException e) { Debug.LogError(iMethod.Name + ": " + e.Message); }
			return null;
		}

		static MethodInfo FindMethod(Type iType, string iName, int iArgs)
		{
			string aKey = iType.FullName + ":" + iName + ":" + iArgs;
			MethodInfo aM;
			if (sMethods.TryGetValue(aKey, out aM)) return aM;
			for (Type t = iType; t != null && aM == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == iName && m.GetParameters().Length == iArgs && !m.IsGenericMethod) { aM = m; break; }
			return sMethods[aKey] = aM;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour iOwner, IEnumerator iRoutine)
		{
			if (iRoutine == null) return null;
			if (!iOwner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + iOwner.name + "' is inactive!");
				return null;
			}
			Coroutine aCo = new Coroutine { mOwner = iOwner };
			aCo.mStack.Push(iRoutine);
			sRoutines.Add(aCo);
			Advance(aCo);
			return aCo;
		}

		internal static void StopCoroutines(Behaviour iOwner) { sRoutines.RemoveAll(x => x.mOwner == iOwner); }

		// Runs the coroutine to its next yield; a yielded IEnumerator runs nested in it.
		static void Advance(Coroutine iCo)
		{
			while (iCo.mStack.Count > 0)
			{
				IEnumerator aTop = iCo.mStack.Peek();
				bool aMore;
				try { aMore = aTop.MoveNext(); }
				catch (Exception e) { Debug.LogError(e); aMore = false; iCo.mStack.Clear(); }
				if (!aMore) { if (iCo.mStack.Count > 0) iCo.mStack.Pop(); continue; }
				object aWait = aTop.Current;
				if (aWait is IEnumerator) { iCo.mStack.Push((IEnumerator)aWait); continue; }
				iCo.mWait = aWait;
				iCo.mFrame = Time.sFrame;
				if (aWait is WaitForSeconds) iCo.mResumeAt = Time.sTime + ((WaitForSeconds)aWait).mSeconds;
				return;
			}
			iCo.mDone = true;
			sRoutines.Remove(iCo);
		}

		static void Resume(bool iEndOfFrame)
		{
			foreach (Coroutine aCo in sRoutines.ToArray())
			{
				if (!sRoutines.Contains(aCo) || (aCo.mWait is WaitForEndOfFrame) != iEndOfFrame) continue;
				object w = aCo.mWait;
				bool aReady = w is WaitForSeconds ? Time.sTime >= aCo.mResumeAt - 0.0001f
					: w is Coroutine ? ((Coroutine)w).mDone
					: w is WWW ? ((WWW)w).isDone
					: w is AsyncOperation ? ((AsyncOperation)w).isDone
					: iEndOfFrame || aCo.mFrame < Time.sFrame;
				if (aReady) Advance(aCo);
			}
		}

		// Empties the scene and the clock (for tests that start the game again in one process).
		public static void Reset()
		{
			foreach (GameObject aGo in sObjects.ToArray()) DestroyNow(aGo);
			sRoutines.Clear(); sInvokes.Clear(); sDestroyQueue.Clear();
			Time.sFrame = 0; Time.sTime = Time.sRealTime = 0f; Time.timeScale = 1f; sQuit = false; sLoadLevel = null;
		}
	}

	public static class Time
	{
		internal static int sFrame;
		internal static float sTime, sRealTime;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float time { get { return sTime; } }
		public static float realtimeSinceStartup { get { return sRealTime; } }
		public static int frameCount { get { return sFrame; } }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWait;
		internal int mFrame;
		internal float mResumeAt;
		internal bool mDone;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float iSeconds) { mSeconds = iSeconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// Scene loads and unloads finish on the frame after they are asked for.
	public class AsyncOperation : YieldInstruction
	{
		readonly int mFrame = Time.frameCount;
		public bool isDone { get { return Time.frameCount > mFrame; } }
		public float progress { get { return isDone ? 1f : 0f; } }
	}
}

// Stand-in for the Unity engine's base Object: names, ids, destroy-is-null comparison, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int sNextID;
		readonly int mID = ++sNextID;
		string mName;
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }
		public int GetInstanceID() { return mID; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override int GetHashCode() { return mID; }
		public override bool Equals(object iOther) { return iOther is Object ? this == (Object)iOther : iOther == null && mDestroyed; }

		static bool IsNull(Object iObj) { return (object)iObj == null || iObj.mDestroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object iObj) { return !IsNull(iObj); }

		// Destroy takes effect at the end of the frame (or after iDelay seconds of game time).
		public static void Destroy(Object iObj, float iDelay = 0f) { if (!IsNull(iObj)) PlayerLoop.sDestroyQueue.Add(new KeyValuePair<Object, float>(iObj, Time.time + iDelay)); }
		public static void DestroyObject(Object iObj, float iDelay = 0f) { Destroy(iObj, iDelay); }
		public static void DestroyImmediate(Object iObj) { PlayerLoop.DestroyNow(iObj); }

		public static void DontDestroyOnLoad(Object iObj)
		{
			GameObject aGo = iObj as GameObject ?? (iObj is Component ? ((Component)iObj).gameObject : null);
			// Called on a child object, this marks that object's whole root as kept. Unity accepts
			// only root objects here; for a child it logs a warning and keeps nothing.
			if (aGo != null) aGo.transform.root.gameObject.mKeep = true;
		}

		public static T Instantiate<T>(T iOriginal) where T : Object { return (T)Instantiate((Object)iOriginal); }

		public static Object Instantiate(Object iOriginal)
		{
			if (iOriginal is Component)
			{
				GameObject aClone = (GameObject)Instantiate(((Component)iOriginal).gameObject);
				return aClone.GetComponent(iOriginal.GetType());
			}
			GameObject aSrc = iOriginal as GameObject;
			// The shallow copy also copies the original's id field, so the clone shares its
			// GetInstanceID and hash code. Unity gives every clone a new instance id.
			if (aSrc == null) return (Object)iOriginal.MemberwiseClone();
			var aMap = new Dictionary<object, object>();
			GameObject aRoot = CloneTree(aSrc, null, aMap);
			aRoot.name = aSrc.name + "(Clone)";
			foreach (var aPair in aMap)
				if (aPair.Key is Component && !(aPair.Key is Transform)) CopyFields((Component)aPair.Key, (Component)aPair.Value, aMap);
			aRoot.mAsset = false;
			aRoot.transform.Sync();
			return aRoot;
		}

		static GameObject CloneTree(GameObject iSrc, Transform iParent, Dictionary<object, object> iMap)
		{
			GameObject aGo = new GameObject(iSrc.name, true);
			aGo.mActive = iSrc.mActive; aGo.mBlank = iSrc.mBlank; aGo.tag = iSrc.tag; aGo.layer = iSrc.layer;
			Transform aT = aGo.transform, aS = iSrc.transform;
			if (iParent != null) { aGo.mAsset = false; aT.mParent = iParent; iParent.mChildren.Add(aT); }
			aT.localPosition = aS.localPosition; aT.localRotation = aS.localRotation; aT.localScale = aS.localScale;
			iMap[iSrc] = aGo; iMap[aS] = aT;
			foreach (Component aC in iSrc.mComps)
			{
				if (aC is Transform) continue;
				Component aNew = (Component)Activator.CreateInstance(aC.GetType(), true);
				aNew.mGO = aGo; aGo.mComps.Add(aNew);
				if (aC is Behaviour) ((Behaviour)aNew).mEnabled = ((Behaviour)aC).mEnabled;
				iMap[aC] = aNew;
			}
			foreach (Transform aChild in aS.mChildren.ToArray()) CloneTree(aChild.gameObject, aT, iMap);
			return aGo;
		}

		// Copies the fields a prefab would keep: public or [SerializeField] ones of game types, all of the
		// stand-in types; references to objects inside the cloned tree point at their clones.
		static void CopyFields(Component iSrc, Component iDst, Dictionary<object, object> iMap)
		{
			bool aEngine = iSrc.GetType().Assembly == typeof(Object).Assembly;
			for (Type aT = iSrc.GetType(); aT != typeof(MonoBehaviour) && aT != typeof(Behaviour) && aT != typeof(Component); aT = aT.BaseType)
				foreach (FieldInfo aF in aT.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(aF.FieldType) || aF.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!aEngine && !aF.IsPublic && !aF.IsDefined(typeof(SerializeField), false)) continue;
					aF.SetValue(iDst, Remap(aF.GetValue(iSrc), iMap));
				}
		}

		static object Remap(object iValue, Dictionary<object, object> iMap)
		{
			object aNew;
			if (iValue is Object) return iMap.TryGetValue(iValue, out aNew) ? aNew : iValue;
			IList aList = iValue as IList;
			if (aList == null || !(iValue is Array || iValue.GetType().IsGenericType)) return iValue;
			IList aCopy = iValue is Array ? (IList)((Array)iValue).Clone() : (IList)Activator.CreateInstance(iValue.GetType(), aList);
			for (int i = 0; i < aCopy.Count; i++) if (aCopy[i] is Object) aCopy[i] = Remap(aCopy[i], iMap);
			return aCopy;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string iMenu) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type iType) { m_Type0 = iType; }
	}

	// Logs go to standard error, so that the host's screen dump on standard output stays readable.
	public static class Debug
	{
		public static void Log(object iMsg) { Console.Error.WriteLine(iMsg); }
		public static void LogWarning(object iMsg) { Console.Error.WriteLine("Warning: " + iMsg); }
		public static void LogError(object iMsg) { Console.Error.WriteLine("Error: " + iMsg); }
	}
}

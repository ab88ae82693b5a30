// Stand-in for Unity's GameObject: components, active state, messages and lookups. A GameObject loaded from a
// blank placeholder asset (mBlank) adds a component that GetComponent asks for and is missing, as its prefab would hold it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComps = new List<Component>();
		internal bool mActive = true, mBlank, mAsset, mKeep;
		Transform mTransform;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string iName) : this(iName, false) { }
		public GameObject(string iName, params Type[] iComps) : this(iName, false) { foreach (Type aT in iComps) AddComponent(aT); }

		internal GameObject(string iName, bool iAsset)
		{
			name = iName;
			mAsset = iAsset;
			mTransform = new Transform();
			mTransform.mGO = this;
			mComps.Add(mTransform);
			PlayerLoop.sObjects.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy { get { return mActive && (mTransform.mParent == null ? !mAsset && !mDestroyed : mTransform.mParent.gameObject.activeInHierarchy); } }

		public void SetActive(bool iValue)
		{
			if (mActive == iValue) return;
			mActive = iValue;
			mTransform.Sync();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type iType)
		{
			// Only the first type of each RequireComponent is added in this stub; Unity also adds
			// the second and third when they are given.
			foreach (RequireComponent aReq in iType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(aReq.m_Type0, false) == null) AddComponent(aReq.m_Type0);
			Component aComp = (Component)Activator.CreateInstance(iType, true);
			aComp.mGO = this;
			mComps.Add(aComp);
			if (aComp is Behaviour) ((Behaviour)aComp).Sync();
			return aComp;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type iType) { return GetComponent(iType, mBlank); }

		internal Component GetComponent(Type iType, bool iAddMissing)
		{
			foreach (Component aC in mComps) if (iType.IsInstanceOfType(aC) && !aC.mDestroyed) return aC;
			if (iAddMissing && typeof(Component).IsAssignableFrom(iType) && !iType.IsAbstract) return AddComponent(iType);
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy && !mAsset) return null;
			T aFound = GetComponent(typeof(T), false) as T;
			if (aFound != null) return aFound;
			foreach (Transform aChild in mTransform.mChildren)
				if (aChild.gameObject.mActive && (aFound = aChild.gameObject.GetComponentInChildren<T>()) != null) return aFound;
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool iIncludeInactive = false) where T : class
		{
			var aList = new List<T>();
			Collect(aList, iIncludeInactive);
			// A blank placeholder of an effect, asked for its particle systems, holds the one its prefab would.
			if (aList.Count == 0 && mBlank && typeof(T) == typeof(ParticleSystem)) aList.Add(AddComponent(typeof(T)) as T);
			return aList.ToArray();
		}

		void Collect<T>(List<T> iList, bool iInactive) where T : class
		{
			if (!iInactive && !mActive) return;
			foreach (Component aC in mComps) if (aC is T && !aC.mDestroyed) iList.Add(aC as T);
			foreach (Transform aChild in mTransform.mChildren) aChild.gameObject.Collect(iList, iInactive);
		}

		// Calls the method on every MonoBehaviour of this object, with the value when the method takes one.
		public void SendMessage(string iMethod, object iValue = null, SendMessageOptions iOptions = SendMessageOptions.RequireReceiver)
		{
			bool aFound = false;
			if (activeInHierarchy)
				foreach (Component aC in mComps.ToArray())
					if (aC is MonoBehaviour && !aC.mDestroyed) aFound |= PlayerLoop.Call(aC, iMethod, iValue, true);
			if (!aFound && iOptions == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + iMethod + " has no receiver on " + name + "!");
		}

		public void SendMessage(string iMethod, SendMessageOptions iOptions) { SendMessage(iMethod, null, iOptions); }

		public void BroadcastMessage(string iMethod, object iValue = null, SendMessageOptions iOptions = SendMessageOptions.RequireReceiver)
		{
			// iOptions is ignored, so no error is logged when nothing in the tree receives the
			// message; Unity logs one under RequireReceiver.
			SendMessage(iMethod, iValue, SendMessageOptions.DontRequireReceiver);
			foreach (Transform aChild in mTransform.mChildren.ToArray()) aChild.gameObject.BroadcastMessage(iMethod, iValue, SendMessageOptions.DontRequireReceiver);
		}

		// Finds an active object by name, or by path from a root when the name holds '/'.
		public static GameObject Find(string iName)
		{
			string aPath = iName.TrimStart('/');
			int aCut = aPath.IndexOf('/');
			foreach (GameObject aGo in PlayerLoop.sObjects.ToArray())
			{
				if (!aGo.activeInHierarchy) continue;
				if (aCut < 0 && aGo.name == aPath) return aGo;
				if (aCut > 0 && aGo.transform.parent == null && aGo.name == aPath.Substring(0, aCut))
				{
					Transform aT = aGo.transform.Find(aPath.Substring(aCut + 1));
					if (aT != null && aT.gameObject.activeInHierarchy) return aT.gameObject;
				}
			}
			return null;
		}

		// Unity 4 shortcut properties.
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}
}

// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the lifecycle state that the player loop drives,
// coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Component passes every lookup, message and shortcut property to its GameObject (mGO).
	/// Behaviour.Sync runs when enabled changes and from Transform.Sync: it calls Awake once the
	/// object is active, then OnEnable or OnDisable through PlayerLoop, and it stops coroutines
	/// when the object goes inactive or is destroyed. Invoke and InvokeRepeating queue entries in
	/// PlayerLoop.sInvokes that fall due at Time.time plus the delay; a repeat of -1 means the
	/// entry runs once.
	/// </summary>
	public class Component : Object
	{
		internal GameObject mGO;

		public GameObject gameObject { get { return mGO; } }
		public Transform transform { get { return mGO.transform; } }
		public override string name { get { return mGO.name; } set { mGO.name = value; } }
		public string tag { get { return mGO.tag; } set { mGO.tag = value; } }

		public T GetComponent<T>() where T : class { return mGO.GetComponent<T>(); }
		public Component GetComponent(Type iType) { return mGO.GetComponent(iType); }
		public T GetComponentInChildren<T>() where T : class { return mGO.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool iIncludeInactive = false) where T : class { return mGO.GetComponentsInChildren<T>(iIncludeInactive); }
		public void SendMessage(string iMethod, object iValue = null, SendMessageOptions iOptions = SendMessageOptions.RequireReceiver) { mGO.SendMessage(iMethod, iValue, iOptions); }
		public void SendMessage(string iMethod, SendMessageOptions iOptions) { mGO.SendMessage(iMethod, null, iOptions); }
		public void BroadcastMessage(string iMethod, object iValue = null, SendMessageOptions iOptions = SendMessageOptions.RequireReceiver) { mGO.BroadcastMessage(iMethod, iValue, iOptions); }

		// Unity 4 shortcut properties.
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true, mAwoken, mOn, mStarted;

		public bool enabled
		{
			get { return mEnabled; }
			set { if (mEnabled != value) { mEnabled = value; Sync(); } }
		}

		public bool isActiveAndEnabled { get { return mEnabled && !mDestroyed && mGO.activeInHierarchy; } }

		// Brings the lifecycle in line with the state: Awake once the object is active, then OnEnable/OnDisable.
		internal void Sync()
		{
			if (mDestroyed || !mGO.activeInHierarchy)
			{
				if (mOn) { mOn = false; PlayerLoop.Call(this, "OnDisable"); }
				PlayerLoop.StopCoroutines(this);
				return;
			}
			if (!mAwoken) { mAwoken = true; PlayerLoop.Call(this, "Awake"); }
			bool aOn = isActiveAndEnabled;
			if (aOn == mOn) return;
			mOn = aOn;
			PlayerLoop.Call(this, aOn ? "OnEnable" : "OnDisable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator iRoutine) { return PlayerLoop.StartCoroutine(this, iRoutine); }
		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this); }

		public void Invoke(string iMethod, float iTime) { PlayerLoop.sInvokes.Add(new PlayerLoop.TInvoke { mOwner = this, mMethod = iMethod, mTime = Time.time + iTime, mRepeat = -1 }); }
		public void InvokeRepeating(string iMethod, float iTime, float iRepeat) { PlayerLoop.sInvokes.Add(new PlayerLoop.TInvoke { mOwner = this, mMethod = iMethod, mTime = Time.time + iTime, mRepeat = iRepeat }); }
		public void CancelInvoke() { PlayerLoop.sInvokes.RemoveAll(x => x.mOwner == this); }
		public void CancelInvoke(string iMethod) { PlayerLoop.sInvokes.RemoveAll(x => x.mOwner == this && x.mMethod == iMethod); }

		public static void print(object iMsg) { Debug.Log(iMsg); }
	}
}

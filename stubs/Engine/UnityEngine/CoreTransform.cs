// Stand-in for Unity's Transform: the hierarchy, local and world placement, and lookups by path. A path lookup
// under a blank placeholder object creates the missing child, as the prefab it stands for would hold it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each parent link is kept on both sides, in mParent and in the parent's mChildren. World
	/// position, rotation and scale are worked out on every read by walking up the parents.
	/// SetParent reads the world placement before it relinks and writes it back afterwards. It
	/// divides scale by the new parent's lossyScale, and Div leaves an axis unchanged where the
	/// parent's scale on that axis is zero. SetParent then runs Sync, so behaviours below get their
	/// lifecycle calls. Enumeration walks a copy of the children.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform() { }

		public Transform parent { get { return mParent; } set { SetParent(value); } }
		public Transform root { get { return mParent == null ? this : mParent.root; } }
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int iIndex) { return mChildren[iIndex]; }
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

		// Keeps the world placement, as setting Unity's parent does.
		public void SetParent(Transform iParent)
		{
			if (iParent == mParent) return;
			Vector3 aPos = position, aScale = lossyScale;
			Quaternion aRot = rotation;
			if (mParent != null) mParent.mChildren.Remove(this);
			mParent = iParent;
			if (iParent != null) iParent.mChildren.Add(this);
			position = aPos; rotation = aRot;
			Vector3 aParentScale = iParent == null ? Vector3.one : iParent.lossyScale;
			localScale = new Vector3(Div(aScale.x, aParentScale.x), Div(aScale.y, aParentScale.y), Div(aScale.z, aParentScale.z));
			Sync();
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 aLocal = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return mParent == null ? aLocal : mParent.localToWorldMatrix * aLocal;
			}
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.localToWorldMatrix.MultiplyPoint3x4(localPosition); }
			set { localPosition = mParent == null ? value : mParent.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public void Translate(Vector3 iMove) { position = position + rotation * iMove; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void LookAt(Transform iTarget) { LookAt(iTarget.position); }
		public void LookAt(Vector3 iPoint) { rotation = Quaternion.LookRotation(iPoint - position); }

		public Transform Find(string iPath)
		{
			Transform aNode = this;
			foreach (string aName in iPath.Split('/'))
			{
				Transform aNext = null;
				foreach (Transform aChild in aNode.mChildren) if (aChild.name == aName) { aNext = aChild; break; }
				if (aNext == null && aNode.gameObject.mBlank)
				{
					GameObject aGo = new GameObject(aName, true);
					aGo.mBlank = true; aGo.mAsset = false;
					aNext = aGo.transform;
					aNext.mParent = aNode; aNode.mChildren.Add(aNext);
				}
				if (aNext == null) return null;
				aNode = aNext;
			}
			return aNode;
		}
		public Transform FindChild(string iPath) { return Find(iPath); }

		// Runs the lifecycle of every behaviour below this node after an activation change.
		internal void Sync()
		{
			foreach (Component aC in gameObject.mComps.ToArray()) if (aC is Behaviour) ((Behaviour)aC).Sync();
			foreach (Transform aChild in mChildren.ToArray()) aChild.Sync();
		}
	}
}

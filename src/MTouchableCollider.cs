/*
 * Sends a named message to a target object when a touch that began this frame casts a ray from the
 * given camera that hits this object's collider.
 */
using UnityEngine;

public class MTouchableCollider : MonoBehaviour
{
	private Collider mCollider;

	public GameObject mTarget;

	public string mFunctionName;

	public Camera mCamera;

	private void Start()
	{
		this.mCollider = base.gameObject.collider;
		if (this.mCollider == null)
		{
			base.enabled = false;
		}
	}

	private void Update()
	{
		if (this.mCollider == null || this.mCamera == null)
		{
			return;
		}
		int aTouchCount = Input.touchCount;
		for (int i = 0; i < aTouchCount; i++)
		{
			Touch aTouch = Input.GetTouch(i);
			if (aTouch.phase == TouchPhase.Began)
			{
				Ray aRay = this.mCamera.ScreenPointToRay(aTouch.position);
				RaycastHit aHit;
				// Each beginning touch that hits sends its own message, and none is sent while the
				// target is inactive.
				if (this.mCollider.Raycast(aRay, out aHit, 10000f) && mTarget.activeSelf)
				{
					this.mTarget.SendMessage(this.mFunctionName, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}

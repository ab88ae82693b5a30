using System.Collections;
using UnityEngine;

/// <summary>
/// A 3D role (soldier or NPC): SetNPCID builds the role model of an id under this object, PlayAnim plays one of
/// its clips. The role art is not part of the project, so the model is a blank object carrying the legacy
/// Animation whose states are the clips.
/// </summary>
public class SangoAvatar : MonoBehaviour
{
	// Length in seconds given to a clip, as the blank model carries no clip data.
	private const float cClipLength = 1f;

	public int mNPCID;
	// The clip the role holds: the last one played, looping until another is asked for.
	public eSangoAnim mIdleAnim = eSangoAnim.Idle;
	private GameObject mRole;

	/// <summary>
	/// Replaces the model with role iID's, standing in Idle.
	/// </summary>
	public IEnumerator SetNPCID(int iID)
	{
		if (mRole != null)
			Destroy(mRole);
		mNPCID = iID;
		mRole = new GameObject("Role" + iID);
		gameObject.AddChild(mRole);
		mRole.AddComponent<Animation>().wrapMode = WrapMode.Loop;
		Avatar aAvatar = GetComponent<Avatar>();
		if (aAvatar != null)
			aAvatar.mOrigScale = mRole.transform.localScale;
		yield return null;
		Play(eSangoAnim.Idle);
	}

	public IEnumerator PlayAnim(eSangoAnim iAnim)
	{
		if (mRole == null)
			yield break;
		Play(iAnim);
		yield return null;
	}

	private void Play(eSangoAnim iAnim)
	{
		Animation aAnimation = mRole.GetComponent<Animation>();
		aAnimation[iAnim.ToString()].length = cClipLength;
		aAnimation.Play(iAnim.ToString());
		mIdleAnim = iAnim;
	}
}

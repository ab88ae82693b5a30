using UnityEngine;

/// <summary>
/// Walks a lobby role: MoveTo gives it the place the server reports for its player, and each frame it goes a
/// step straight toward it, facing the way it goes. The local player's own role is marked by SetPlayer.
/// </summary>
public class Move : MonoBehaviour
{
	// Walking speed, in world units a second.
	private const float cSpeed = 2f;

	public bool mIsPlayer;
	private Vector3 mTarget;

	/// <summary>
	/// The role stands where it was built until a move comes.
	/// </summary>
	public void Init()
	{
		mTarget = transform.position;
	}

	public void SetPlayer(bool iIsPlayer)
	{
		mIsPlayer = iIsPlayer;
	}

	/// <summary>
	/// Sets where the role walks to. The lobby maps have one ground, so iPos alone places it and iFloor
	/// (the floor the player is on) changes nothing.
	/// </summary>
	public void MoveTo(Vector3 iPos, byte iFloor)
	{
		mTarget = iPos;
	}

	/// <summary>
	/// The role is shown again: a hidden role does not walk, so it is put at the end of its walk.
	/// </summary>
	public void Show()
	{
		transform.position = mTarget;
	}

	void Update()
	{
		Vector3 aPos = transform.position;
		float aDistance = Vector3.Distance(aPos, mTarget);
		if (aDistance == 0)
			return;
		float aStep = cSpeed * Time.deltaTime;
		if (aStep >= aDistance)
		{
			transform.position = mTarget;
			return;
		}
		Vector3 aDir = (mTarget - aPos) / aDistance;
		transform.position = aPos + aDir * aStep;
		transform.LookAt(new Vector3(mTarget.x, aPos.y, mTarget.z));
	}
}

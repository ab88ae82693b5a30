using UnityEngine;

/// <summary>
/// The battle scene's board. The board play is not part of the project; this keeps whether the team is down,
/// so that a revive bought in the store (GMsgStore.Rec_Revive_Msg) lets the battle go on.
/// </summary>
public class Puzzle : MonoBehaviour
{
	public static Puzzle Self;

	private bool mIsDead;

	void Awake()
	{
		Self = this;
	}

	/// <summary>
	/// The revive was paid: the team stands up again and the battle goes on.
	/// </summary>
	public void StoreRevive()
	{
		mIsDead = false;
		Debug.Log("Puzzle.StoreRevive");
	}
}

using UnityEngine;

/// <summary>
/// A team slot's button in the battle (Puzzle.mPetBtn) with the stats its soldier fights with: its own attack,
/// the attack its weapons add, heal and HP.
/// </summary>
public class MPetBtn : MonoBehaviour
{
	public int mAtk, mSubAtk, mHeal, mHp;
}

using UnityEngine;

/// <summary>
/// Marks a list entry's button with what it stands for, so the one click handler of the list can tell the
/// entries apart.
/// </summary>
public class MItem : MonoBehaviour
{
	// Place of the entry in its list.
	public int mIdx;
	// Id of what the entry shows (a pack number, a kind, a rival).
	public int mID;
	// A yes/no kept per entry (e.g. whether a history line is a win).
	public bool mIsBool;
	// What the entry stands for, when it is more than an id (e.g. a role to choose).
	public object mObject;
}

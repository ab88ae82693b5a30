using UnityEngine;

/// <summary>
/// A lobby role to build (MNpcManager.BuildNpc): model iID, standing at Pos turned by Angles, playing Anim,
/// holding weapon WeaponID (0 none), FCard for the flash version of the card.
/// </summary>
public struct TNpcData
{
	public int ID;
	public Vector3 Pos;
	public eSangoAnim Anim;
	public Vector3 Angles;
	public ushort WeaponID;
	public bool FCard;

	public TNpcData(int iID, Vector3 iPos, eSangoAnim iAnim, Vector3 iAngles, ushort iWeaponID, bool iFCard)
	{
		ID = iID;
		Pos = iPos;
		Anim = iAnim;
		Angles = iAngles;
		WeaponID = iWeaponID;
		FCard = iFCard;
	}
}

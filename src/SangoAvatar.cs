using System.Collections;
using UnityEngine;

/// <summary>
/// A 3D role (soldier or NPC): SetNPCID builds the role model of an id under this object with its shadow,
/// SetWeapon puts a weapon in its hand, PlayAnim plays one of its clips. The role art is not part of the
/// project, so the model, the weapon, the shadow and the flash card's boss particle are blank objects and
/// the model carries the legacy Animation whose states are the clips.
/// </summary>
public class SangoAvatar : MonoBehaviour
{
	// Length in seconds given to a clip, as the blank model carries no clip data.
	private const float cClipLength = 1f;
	// The stances: they loop and the role goes back to the last one when another clip ends.
	private static readonly eSangoAnim[] cStanceAy = { eSangoAnim.Idle, eSangoAnim.Ready, eSangoAnim.Bust };

	public int mNPCID;
	// The stance the role holds.
	public eSangoAnim mIdleAnim = eSangoAnim.Idle;
	public GameObject oRole;
	public GameObject mShadow;
	// The model's body kind (LB, MB, LG, MG, SC), given by the model art; the blank model has none.
	public string mBodyType = string.Empty;
	private GameObject mWeapon;
	private GameObject mBossParticle;

	/// <summary>
	/// Replaces the model with role iID's, standing in Idle. The flash card (iFCard) carries the boss
	/// particle, hidden until SetBossParticleVisible. iInLobby marks a lobby build, whose bundle data is kept
	/// until FreeBundleDataInLobby (the blank model loads none).
	/// </summary>
	public IEnumerator SetNPCID(int iID, bool iFCard = false, bool iInLobby = false)
	{
		Clear();
		mNPCID = iID;
		oRole = new GameObject("Role" + iID);
		gameObject.AddChild(oRole);
		oRole.AddComponent<Animation>();
		mShadow = new GameObject("shadow(Clone)");
		gameObject.AddChild(mShadow);
		if (iFCard)
		{
			mBossParticle = new GameObject("BossParticle");
			oRole.AddChild(mBossParticle);
			mBossParticle.SetActive(false);
		}
		Avatar aAvatar = GetComponent<Avatar>();
		if (aAvatar != null)
			aAvatar.mOrigScale = oRole.transform.localScale;
		yield return null;
		mIdleAnim = eSangoAnim.Idle;
		Play(eSangoAnim.Idle, 1f);
	}

	/// <summary>
	/// Puts weapon iWeaponID (0: none) in the role's hand, shown if iShow.
	/// </summary>
	public IEnumerator SetWeapon(ushort iWeaponID, bool iShow)
	{
		if (mWeapon != null)
			Destroy(mWeapon);
		mWeapon = null;
		if (iWeaponID != 0)
		{
			mWeapon = new GameObject("Weapon" + iWeaponID);
			oRole.AddChild(mWeapon);
			mWeapon.SetActive(iShow);
		}
		yield return null;
	}

	public void SetBossParticleVisible(bool iVisible)
	{
		mBossParticle.SetActive(iVisible);
	}

	/// <summary>
	/// Takes the model, its weapon and its shadow away, leaving the holder empty.
	/// </summary>
	public void Clear()
	{
		if (oRole != null)
			Destroy(oRole);
		if (mShadow != null)
			Destroy(mShadow);
		oRole = null;
		mShadow = null;
		mWeapon = null;
		mBossParticle = null;
		mNPCID = 0;
	}

	/// <summary>
	/// Frees the role bundle data the lobby builds keep. The blank models load no bundle, so none is held.
	/// </summary>
	public static void FreeBundleDataInLobby()
	{
	}

	/// <summary>
	/// Plays clip iAnim at iSpeed times its speed. A stance loops and is held; Die stays on its last frame;
	/// any other clip plays once and the role goes back to its stance. iFace is the face the role makes with
	/// it, which the blank model has none of.
	/// </summary>
	public IEnumerator PlayAnim(eSangoAnim iAnim, int iFace = 0, float iSpeed = 1f)
	{
		if (oRole == null)
			yield break;
		if (System.Array.IndexOf(cStanceAy, iAnim) >= 0)
			mIdleAnim = iAnim;
		Play(iAnim, iSpeed);
		yield return null;
	}

	public void StopAnim()
	{
		oRole.animation.Stop();
	}

	public bool IsPlaying(eSangoAnim iAnim)
	{
		return oRole.animation.IsPlaying(GetAnimStr(iAnim));
	}

	/// <summary>
	/// Seconds clip iAnim lasts at its speed.
	/// </summary>
	public float GetAnimTime(eSangoAnim iAnim)
	{
		AnimationState aState = oRole.animation[GetAnimStr(iAnim)];
		return aState.length / aState.speed;
	}

	/// <summary>
	/// The name of iAnim's clip on the model.
	/// </summary>
	public string GetAnimStr(eSangoAnim iAnim)
	{
		return iAnim.ToString();
	}

	void Update()
	{
		if (oRole != null && !oRole.animation.isPlaying)
			Play(mIdleAnim, 1f);
	}

	private void Play(eSangoAnim iAnim, float iSpeed)
	{
		AnimationState aState = oRole.animation[GetAnimStr(iAnim)];
		aState.length = cClipLength;
		aState.speed = iSpeed;
		if (iAnim == mIdleAnim)
			aState.wrapMode = WrapMode.Loop;
		else if (iAnim == eSangoAnim.Die)
			aState.wrapMode = WrapMode.ClampForever;
		else
			aState.wrapMode = WrapMode.Once;
		oRole.animation.Play(GetAnimStr(iAnim));
	}
}

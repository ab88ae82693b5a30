using UnityEngine;

/// <summary>
/// The holder of a 3D role: SangoAvatar builds the role model under the same object and records here the
/// model's own scale, which the callers put back after placing the holder.
/// </summary>
public class Avatar : MonoBehaviour
{
	public Vector3 mOrigScale = Vector3.one;
}

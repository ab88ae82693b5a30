// Stand-in for Unity's physics queries: a ray hits the collider of the object the host touched (Input.sTouched).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		// Hits only when this is the collider that Physics.Raycast would hit.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Physics.Raycast(ray, out hitInfo, distance) && hitInfo.collider == this;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The touched object must be active and hold an enabled collider; the ray and distance are not traced.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			GameObject g = Input.sTouched;
			Collider c = g != null && g.activeInHierarchy ? g.GetComponent<Collider>() : null;
			if (c == null || !c.enabled) return false;
			hitInfo.collider = c;
			return true;
		}
	}
}

// Stand-in of the Unity engine API (not Unity): colliders, Rigidbody, Collision, Physics (no simulation; raycasts hit nothing).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class MeshCollider : Collider { }

	public class Collision { }

	public class Rigidbody : Component
	{
		public void AddForce(Vector3 force) { }
		public void AddTorque(Vector3 torque) { }
		public void WakeUp() { }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}

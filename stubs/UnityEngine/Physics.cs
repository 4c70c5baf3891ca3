// Stand-in of the Unity engine API (not Unity): colliders, Rigidbody, Collision, Physics (no dynamics: overlap contacts of world-axis boxes give the trigger/collision messages; raycasts hit the same boxes).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual bool LocalBox(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }

		internal bool WorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3 lo, hi;
			min = max = Vector3.zero;
			if (!LocalBox(out lo, out hi)) return false;
			Transform t = transform;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = t.TransformPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z));
				min = i == 0 ? p : Vector3.Min(min, p);
				max = i == 0 ? p : Vector3.Max(max, p);
			}
			return true;
		}

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_Parent)
				{
					Rigidbody rb = t.m_GameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool LocalBox(out Vector3 min, out Vector3 max)
		{
			min = center - size * 0.5f;
			max = center + size * 0.5f;
			return true;
		}
	}

	public class MeshCollider : Collider
	{
		Vector3[] m_BoundsOf;
		Vector3 m_Min, m_Max;

		internal override bool LocalBox(out Vector3 min, out Vector3 max)
		{
			MeshFilter mf = GetComponent<MeshFilter>();
			Vector3[] v = mf != null && mf.sharedMesh != null ? mf.sharedMesh.m_Vertices : null;
			min = max = Vector3.zero;
			if (v == null || v.Length == 0) return false;
			if (v != m_BoundsOf)
			{
				m_BoundsOf = v;
				m_Min = m_Max = v[0];
				foreach (Vector3 p in v) { m_Min = Vector3.Min(m_Min, p); m_Max = Vector3.Max(m_Max, p); }
			}
			min = m_Min;
			max = m_Max;
			return true;
		}
	}

	public class Collision { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public void AddForce(Vector3 force) { }
		public void AddTorque(Vector3 torque) { }
		public void WakeUp() { }
	}

	public static class Physics
	{
		sealed class Body { public Collider c; public Rigidbody rb; public Vector3 min, max; }
		sealed class Contact { public Collider a, b; public bool trigger, seen; }
		static readonly Dictionary<long, Contact> s_Contacts = new Dictionary<long, Contact>();

		internal static void Clear() { s_Contacts.Clear(); }

		static List<Body> Bodies()
		{
			List<Body> list = new List<Body>();
			foreach (GameObject go in StandIn.s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (Component comp in go.m_Components)
				{
					Collider c = comp as Collider;
					Body b;
					if (c == null || c.m_Destroyed || !c.enabled) continue;
					list.Add(b = new Body { c = c, rb = c.attachedRigidbody });
					if (!c.WorldBox(out b.min, out b.max)) list.Remove(b);
				}
			}
			return list;
		}

		static bool Overlap(Body p, Body q)
		{
			for (int i = 0; i < 3; i++)
				if (p.min[i] > q.max[i] || q.min[i] > p.max[i]) return false;
			return true;
		}

		// Runs after each fixed step's FixedUpdate: a contact needs a Rigidbody on one side (triggers) or a non-kinematic one (collisions).
		internal static void Step()
		{
			List<Body> bodies = Bodies();
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++)
				{
					Body p = bodies[i], q = bodies[j];
					if (p.c.m_GameObject == q.c.m_GameObject || (p.rb == q.rb && p.rb != null)) continue;
					bool trigger = p.c.isTrigger || q.c.isTrigger;
					if (trigger ? p.rb == null && q.rb == null
						: (p.rb == null || p.rb.isKinematic) && (q.rb == null || q.rb.isKinematic)) continue;
					if (!Overlap(p, q)) continue;
					int ia = p.c.GetInstanceID(), ib = q.c.GetInstanceID();
					long key = ia < ib ? ((long)ia << 32) | (uint)ib : ((long)ib << 32) | (uint)ia;
					Contact k;
					if (s_Contacts.TryGetValue(key, out k) && k.trigger == trigger)
					{
						k.seen = true;
						Notify(k, "Stay");
						continue;
					}
					if (k != null) Notify(k, "Exit");
					s_Contacts[key] = k = new Contact { a = p.c, b = q.c, trigger = trigger, seen = true };
					Notify(k, "Enter");
				}
			foreach (KeyValuePair<long, Contact> kv in new List<KeyValuePair<long, Contact>>(s_Contacts))
			{
				Contact k = kv.Value;
				if (k.seen) { k.seen = false; continue; }
				s_Contacts.Remove(kv.Key);
				if (Live(k.a) && Live(k.b)) Notify(k, "Exit");
			}
		}

		static bool Live(Collider c) { return !c.m_Destroyed && c.enabled && !c.m_GameObject.m_Destroyed && c.m_GameObject.activeInHierarchy; }

		static void Notify(Contact k, string phase)
		{
			Send(k.a, k.b, k.trigger, phase);
			if (Live(k.a) && Live(k.b)) Send(k.b, k.a, k.trigger, phase);
		}

		static void Send(Collider self, Collider other, bool trigger, string phase)
		{
			string name = (trigger ? "OnTrigger" : "OnCollision") + phase;
			object arg = trigger ? (object)other : new Collision();
			GameObject go = self.m_GameObject;
			Rigidbody rb = self.attachedRigidbody;
			foreach (GameObject target in rb != null && rb.m_GameObject != go ? new[] { go, rb.m_GameObject } : new[] { go })
				foreach (Component c in target.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_Awoken && !mb.m_Destroyed) StandIn.CallByName(mb, name, arg, true);
				}
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			Vector3 o = ray.origin, d = ray.direction;
			foreach (Body b in Bodies())
			{
				if (b.c.m_GameObject.layer == 2) continue;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = -1;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (d[i] == 0f)
					{
						if (o[i] < b.min[i] || o[i] > b.max[i]) far = float.NegativeInfinity;
						continue;
					}
					float t0 = (b.min[i] - o[i]) / d[i], t1 = (b.max[i] - o[i]) / d[i];
					if (t0 > t1) { float s = t0; t0 = t1; t1 = s; }
					if (t0 > near) { near = t0; axis = i; }
					if (t1 < far) far = t1;
				}
				if (near > far || near < 0f || axis < 0 || near > distance || (hit && near >= hitInfo.m_Distance)) continue;
				Vector3 n = Vector3.zero;
				n[axis] = d[axis] > 0f ? -1f : 1f;
				hitInfo = new RaycastHit { m_Point = ray.GetPoint(near), m_Normal = n, m_Distance = near, m_Collider = b.c };
				hit = true;
			}
			return hit;
		}
	}
}

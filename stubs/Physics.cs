// Plain stand-in for the Unity engine (not Unity's code): box colliders, ray and sphere casts, and
// trigger events.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.one; } }
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		// The world box around the collider.
		public Bounds bounds
		{
			get
			{
				Vector3[] corners = new Vector3[8];
				for (int i = 0; i < 8; i++)
					corners[i] = transform.TransformPoint(Center + Vector3.Scale(Size, new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)));
				return Bounds.Around(corners);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// The default mask here is -1, so objects on the Ignore Raycast layer are hit too, while
		/// Unity's default mask leaves that layer out.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
		{
			return SphereCast(origin, 0f, direction, out hitInfo, maxDistance, layerMask);
		}

		// The nearest live collider on a layer of the mask that the moving sphere meets; colliders
		// that already hold the origin are not hit.
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Transform t = c.transform;
				Vector3 o = t.InverseTransformPoint(origin), d = t.InverseTransformPoint(origin + direction) - o;
				Vector3 s = t.lossyScale;
				Vector3 half = c.Size / 2f + new Vector3(radius / Mathf.Abs(s.x), radius / Mathf.Abs(s.y), radius / Mathf.Abs(s.z));
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int axis = 0; axis < 3 && near <= far; axis++)
				{
					float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z, da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float ca = axis == 0 ? c.Center.x : axis == 1 ? c.Center.y : c.Center.z, ha = axis == 0 ? half.x : axis == 1 ? half.y : half.z;
					if (Mathf.Abs(da) < 1e-9f)
					{
						if (oa < ca - ha || oa > ca + ha) near = float.PositiveInfinity;
						continue;
					}
					float t1 = (ca - ha - oa) / da, t2 = (ca + ha - oa) / da;
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near <= far && near >= 0f && near <= best)
				{
					best = near;
					// For a sphere this point is the centre at the hit moved on by the radius
					// along the direction, while Unity reports the real contact point on the
					// collider's surface, which can lie off that line.
					hitInfo = new RaycastHit { collider = c, distance = near, point = origin + direction * (near + radius) };
				}
			}
			return hitInfo.collider != null;
		}

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in GameObject.all)
				foreach (Component c in go.components)
					if (c is Collider col && col.Live) list.Add(col);
			return list;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
		}

		// Sends OnTriggerEnter and OnTriggerExit to both objects when a collider starts or stops
		// overlapping a trigger, and one of the two objects has a Rigidbody.
		internal static void DeliverTriggers()
		{
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in all)
				if (trigger.isTrigger)
					foreach (Collider other in all)
						if (other.gameObject != trigger.gameObject && (trigger.GetComponent<Rigidbody>() || other.GetComponent<Rigidbody>())
							&& Overlap(trigger.bounds, other.bounds)) now.Add((trigger, other));
			foreach ((Collider trigger, Collider other) in now)
				if (!touching.Contains((trigger, other))) Send("OnTriggerEnter", trigger, other);
			foreach ((Collider trigger, Collider other) in touching)
				if (!now.Contains((trigger, other)) && trigger && other) Send("OnTriggerExit", trigger, other);
			touching = now;
		}

		static void Send(string message, Collider trigger, Collider other)
		{
			trigger.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			other.gameObject.SendMessage(message, trigger, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Reset() { touching.Clear(); }
	}
}

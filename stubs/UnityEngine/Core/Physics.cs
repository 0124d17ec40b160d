// Stand-in for the Unity engine: 2D colliders, rigidbodies as data, raycasts, trigger messages, layer masks,
// and 3D Physics (the game has no 3D colliders, so its raycasts find nothing).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		int m_Mask;
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
	}

	public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1 }

	/// <summary>
	/// A body here is data only: no gravity, velocity or collision response ever moves it, unlike
	/// Unity, which simulates dynamic bodies.
	/// </summary>
	public sealed class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
		public bool isKinematic { get { return bodyType == RigidbodyType2D.Kinematic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
		public bool simulated = true;
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_Parent)
				{
					Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		/// <summary>The world-space corners of the shape (an axis-aligned box is made of them when no better shape applies).</summary>
		internal abstract Vector2[] WorldPoints();

		public virtual Bounds bounds
		{
			get
			{
				Vector2[] pts = WorldPoints();
				Vector2 min = pts[0], max = pts[0];
				foreach (Vector2 p in pts) { min = Vector2.Min(min, p); max = Vector2.Max(max, p); }
				Bounds b = new Bounds();
				b.SetMinMax(new Vector3(min.x, min.y, transform.position.z), new Vector3(max.x, max.y, transform.position.z));
				return b;
			}
		}

		public virtual bool OverlapPoint(Vector2 point) { return PointInPolygon(WorldPoints(), point); }

		internal static bool PointInPolygon(Vector2[] poly, Vector2 p)
		{
			bool inside = false;
			for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
				if ((poly[i].y > p.y) != (poly[j].y > p.y) && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
					inside = !inside;
			return inside;
		}

		internal Vector2[] Transformed(IEnumerable<Vector2> local)
		{
			return local.Select(p => (Vector2)transform.TransformPoint(new Vector3(p.x + offset.x, p.y + offset.y, 0f))).ToArray();
		}

		/// <summary>Distance along a ray to the shape; 0 when the origin lies inside; null when missed.</summary>
		internal virtual float? Intersect(Vector2 origin, Vector2 dir, float maxDistance)
		{
			Vector2[] poly = WorldPoints();
			if (poly.Length >= 3 && PointInPolygon(poly, origin)) return 0f;
			float? best = null;
			for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
			{
				if (poly.Length == 2 && i == 0) continue;
				float? d = SegmentHit(origin, dir, poly[j], poly[i]);
				if (d != null && d <= maxDistance && (best == null || d < best)) best = d;
			}
			return best;
		}

		internal static float? SegmentHit(Vector2 o, Vector2 d, Vector2 a, Vector2 b)
		{
			Vector2 e = b - a;
			float denom = d.x * e.y - d.y * e.x;
			if (Mathf.Abs(denom) < 1e-9f) return null;
			Vector2 ao = a - o;
			float t = (ao.x * e.y - ao.y * e.x) / denom;
			float u = (ao.x * d.y - ao.y * d.x) / denom;
			return t >= 0f && u >= 0f && u <= 1f ? t : (float?)null;
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2[] WorldPoints()
		{
			Vector2 h = size * 0.5f;
			return Transformed(new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) });
		}
	}

	public sealed class PolygonCollider2D : Collider2D
	{
		Vector2[][] m_Paths = { new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) } };
		/// <summary>
		/// The getter hands out the stored array and the setter stores the caller's array, so later
		/// edits to it change the shape; Unity copies the points both ways.
		/// </summary>
		public Vector2[] points { get { return m_Paths[0]; } set { m_Paths[0] = value; } }
		internal override Vector2[] WorldPoints() { return Transformed(m_Paths.SelectMany(p => p)); }
		public override bool OverlapPoint(Vector2 point) { return m_Paths.Any(p => p.Length >= 3 && PointInPolygon(Transformed(p), point)); }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public float distance { get; internal set; }
		public float fraction { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static bool queriesHitTriggers = true;
		static List<(Collider2D, Collider2D)> s_Touching = new List<(Collider2D, Collider2D)>();

		static Physics2D() { Player.Resetting += () => s_Touching.Clear(); }

		internal static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in Player.AllGameObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (c is Collider2D col && col.enabled && !col.m_Destroyed) list.Add(col);
			return list;
		}

		/// <summary>The nearest collider along the ray on the mask's layers; one that contains the origin is hit at distance 0.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			if (direction.sqrMagnitude == 0f) return best;
			Vector2 dir = direction.normalized;
			float bestDistance = float.PositiveInfinity;
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !queriesHitTriggers)) continue;
				float? d = c.Intersect(origin, dir, distance);
				if (d == null || d.Value >= bestDistance) continue;
				bestDistance = d.Value;
				// The normal is simply the reversed ray direction, not the surface normal at the
				// hit point that Unity reports.
				best = new RaycastHit2D { collider = c, distance = d.Value, point = origin + dir * d.Value, normal = -dir, fraction = float.IsInfinity(distance) ? 0f : d.Value / distance };
			}
			return best;
		}

		public static RaycastHit2D GetRayIntersection(Ray ray) { return GetRayIntersection(ray, float.PositiveInfinity, DefaultRaycastLayers); }

		/// <summary>The collider under the ray's point that is nearest the camera (smallest z).</summary>
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance, int layerMask)
		{
			Vector2 p = ray.origin;
			Collider2D best = null;
			// The ray's direction and the distance argument are ignored, and so is
			// queriesHitTriggers; only colliders under the origin's x and y count, which agrees
			// with Unity only for rays along the z axis.
			foreach (Collider2D c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(p) && (best == null || c.transform.position.z < best.transform.position.z))
					best = c;
			if (best == null) return new RaycastHit2D();
			return new RaycastHit2D { collider = best, point = p, distance = best.transform.position.z - ray.origin.z, normal = -ray.direction };
		}

		/// <summary>One fixed step of trigger contacts: enter, stay and exit messages to both objects.</summary>
		internal static void Step()
		{
			List<Collider2D> cols = Colliders();
			Bounds[] bounds = cols.Select(c => c.bounds).ToArray();
			Rigidbody2D[] bodies = cols.Select(c => c.attachedRigidbody).ToArray();
			List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					// Pairs of two solid colliders are skipped, so no OnCollisionEnter2D, Stay or
					// Exit is ever sent and solids never block each other, whereas Unity resolves
					// and reports such contacts.
					if (!a.isTrigger && !b.isTrigger) continue;
					Rigidbody2D ra = bodies[i], rb = bodies[j];
					if (ra == null && rb == null || ra != null && ra == rb) continue;
					if (ra != null && !ra.simulated || rb != null && !rb.simulated) continue;
					// Overlap is tested on axis-aligned bounds, so a rotated box or a concave
					// polygon triggers anywhere in its bounding box, whereas Unity tests the exact
					// shapes.
					if (!bounds[i].Intersects2D(bounds[j])) continue;
					now.Add(Order(a, b));
				}
			// Messages go in the scene's order, the same in every run.
			HashSet<(Collider2D, Collider2D)> before = new HashSet<(Collider2D, Collider2D)>(s_Touching, PairComparer.Instance);
			HashSet<(Collider2D, Collider2D)> after = new HashSet<(Collider2D, Collider2D)>(now, PairComparer.Instance);
			foreach (var pair in s_Touching)
				if (!after.Contains(pair)) Notify(pair, "OnTriggerExit2D");
			foreach (var pair in now)
				Notify(pair, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			s_Touching = now;
		}

		static (Collider2D, Collider2D) Order(Collider2D a, Collider2D b) { return a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a); }

		/// <summary>Pairs of the same two colliders, by reference (a destroyed collider equals null, as in Unity).</summary>
		sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
		{
			internal static readonly PairComparer Instance = new PairComparer();
			public bool Equals((Collider2D, Collider2D) x, (Collider2D, Collider2D) y) { return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2); }
			public int GetHashCode((Collider2D, Collider2D) p) { return p.Item1.GetInstanceID() * 31 + p.Item2.GetInstanceID(); }
		}

		static void Notify((Collider2D, Collider2D) pair, string message)
		{
			Deliver(pair.Item1, pair.Item2, message);
			Deliver(pair.Item2, pair.Item1, message);
		}

		static void Deliver(Collider2D self, Collider2D other, string message)
		{
			if (self.m_Destroyed || self.gameObject.m_Destroyed) return;
			Player.SendToObject(self.gameObject, message, other);
			Rigidbody2D rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) Player.SendToObject(rb.gameObject, message, other);
		}
	}

	static class BoundsExtensions
	{
		internal static bool Intersects2D(this Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
		}
	}

	public class Collider : Component { }

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
	}
}

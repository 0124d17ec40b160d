// Stand-in for the Unity engine: 2D colliders, rigidbodies as data, raycasts, trigger messages, layer masks,
// and 3D Physics (the game has no 3D colliders, so its raycasts find nothing).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] s_Builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		/// <summary>Names of the project's own layers (index 8 and up), as the project settings would give them.</summary>
		public static readonly Dictionary<int, string> ProjectLayers = new Dictionary<int, string>();

		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

		public static string LayerToName(int layer)
		{
			if (layer >= 0 && layer < s_Builtin.Length) return s_Builtin[layer];
			return ProjectLayers.TryGetValue(layer, out string n) ? n : "";
		}

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < 32; i++) if (!string.IsNullOrEmpty(layerName) && LayerToName(i) == layerName) return i;
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
			return mask;
		}
	}

	public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public sealed class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
		public bool isKinematic { get { return bodyType == RigidbodyType2D.Kinematic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
		public bool simulated = true;
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		public bool freezeRotation;
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		public void MovePosition(Vector2 p) { position = p; }
		public void AddForce(Vector2 force) { velocity += force / mass; }
		public void AddForce(Vector2 force, ForceMode2D mode) { AddForce(force); }
	}

	public class PhysicsMaterial2D : Object
	{
		public float friction = 0.4f;
		public float bounciness;
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public PhysicsMaterial2D sharedMaterial;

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

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
		Vector2 Center { get { return transform.TransformPoint(offset); } }
		internal override Vector2[] WorldPoints()
		{
			float r = WorldRadius; Vector2 c = Center;
			return new[] { c + new Vector2(-r, -r), c + new Vector2(r, -r), c + new Vector2(r, r), c + new Vector2(-r, r) };
		}
		public override bool OverlapPoint(Vector2 point) { return (point - Center).sqrMagnitude <= WorldRadius * WorldRadius; }
		internal override float? Intersect(Vector2 origin, Vector2 dir, float maxDistance)
		{
			Vector2 oc = origin - Center;
			float r = WorldRadius;
			if (oc.sqrMagnitude <= r * r) return 0f;
			float b = Vector2.Dot(oc, dir), c = oc.sqrMagnitude - r * r, disc = b * b - c;
			if (disc < 0f) return null;
			float t = -b - Mathf.Sqrt(disc);
			return t >= 0f && t <= maxDistance ? t : (float?)null;
		}
	}

	public sealed class PolygonCollider2D : Collider2D
	{
		Vector2[][] m_Paths = { new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) } };
		public Vector2[] points { get { return m_Paths[0]; } set { m_Paths[0] = value; } }
		public int pathCount { get { return m_Paths.Length; } set { Array.Resize(ref m_Paths, value); for (int i = 0; i < value; i++) m_Paths[i] = m_Paths[i] ?? new Vector2[0]; } }
		public Vector2[] GetPath(int index) { return m_Paths[index]; }
		public void SetPath(int index, Vector2[] points) { if (index >= m_Paths.Length) pathCount = index + 1; m_Paths[index] = points; }
		internal override Vector2[] WorldPoints() { return Transformed(m_Paths.SelectMany(p => p)); }
		public override bool OverlapPoint(Vector2 point) { return m_Paths.Any(p => p.Length >= 3 && PointInPolygon(Transformed(p), point)); }
	}

	public sealed class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
		public float edgeRadius;
		internal override Vector2[] WorldPoints() { return Transformed(points); }
		public override bool OverlapPoint(Vector2 point) { return false; }
		internal override float? Intersect(Vector2 origin, Vector2 dir, float maxDistance)
		{
			float? best = null;
			Vector2[] pts = WorldPoints();
			for (int i = 1; i < pts.Length; i++)
			{
				float? d = SegmentHit(origin, dir, pts[i - 1], pts[i]);
				if (d != null && d <= maxDistance && (best == null || d < best)) best = d;
			}
			return best;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public float distance { get; internal set; }
		public float fraction { get; internal set; }
		public Vector2 centroid { get { return point; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = -1;
		public static bool queriesHitTriggers = true;
		public static bool queriesStartInColliders = true;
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

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }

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
				best = new RaycastHit2D { collider = c, distance = d.Value, point = origin + dir * d.Value, normal = -dir, fraction = float.IsInfinity(distance) ? 0f : d.Value / distance };
			}
			return best;
		}

		public static RaycastHit2D GetRayIntersection(Ray ray) { return GetRayIntersection(ray, float.PositiveInfinity, DefaultRaycastLayers); }

		public static RaycastHit2D GetRayIntersection(Ray ray, float distance) { return GetRayIntersection(ray, distance, DefaultRaycastLayers); }

		/// <summary>The collider under the ray's point that is nearest the camera (smallest z).</summary>
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance, int layerMask)
		{
			Vector2 p = ray.origin;
			Collider2D best = null;
			foreach (Collider2D c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(p) && (best == null || c.transform.position.z < best.transform.position.z))
					best = c;
			if (best == null) return new RaycastHit2D();
			return new RaycastHit2D { collider = best, point = p, distance = best.transform.position.z - ray.origin.z, normal = -ray.direction };
		}

		public static Collider2D OverlapPoint(Vector2 point) { return Colliders().FirstOrDefault(c => c.OverlapPoint(point)); }

		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			return Colliders().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(point));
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
					if (!a.isTrigger && !b.isTrigger) continue;
					Rigidbody2D ra = bodies[i], rb = bodies[j];
					if (ra == null && rb == null || ra != null && ra == rb) continue;
					if (ra != null && !ra.simulated || rb != null && !rb.simulated) continue;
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

	public class Collider : Component
	{
		public bool isTrigger;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return false; }
	}
}

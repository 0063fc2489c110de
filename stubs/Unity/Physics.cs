// Stand-in for Unity's colliders, rigidbodies, Physics.Raycast and Physics2D.OverlapPoint: plain axis-aligned
// boxes, for running the scripts outside the engine. Rays are taken along +z (the cameras look down +z).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(transform.lossyScale, size))); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); } }
		public bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}
		internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = BoxCollider.Abs(Vector3.Scale(transform.lossyScale, new Vector3(size.x, size.y, 0f)));
				return new Bounds(transform.TransformPoint(offset), s);
			}
		}
	}

	public static class Physics
	{
		// The nearest enabled collider of an active object whose box holds the ray's (x, y) and lies in front; ties: the last added.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default(RaycastHit);
			Collider best = null;
			float bestZ = 0f;
			foreach (var c in EngineHost.colliders.ToArray())
			{
				if (!c.Live) continue;
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				if (ray.origin.x < lo.x || ray.origin.x > hi.x || ray.origin.y < lo.y || ray.origin.y > hi.y) continue;
				if (hi.z < ray.origin.z) continue;
				float z = Math.Max(lo.z, ray.origin.z);
				if (z - ray.origin.z > maxDistance) continue;
				if (best == null || z <= bestZ) { best = c; bestZ = z; }
			}
			if (best == null) return false;
			hit = new RaycastHit { collider = best, point = new Vector3(ray.origin.x, ray.origin.y, bestZ), distance = bestZ - ray.origin.z };
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity); }
		public static bool Raycast(Ray ray, float maxDistance) { return Raycast(ray, out _, maxDistance); }
	}

	public static class Physics2D
	{
		// The enabled 2D collider of an active object holding the point, front-most (smallest z); ties: the last added.
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D best = null;
			float bestZ = 0f;
			foreach (var c in EngineHost.colliders2D.ToArray())
			{
				if (!c.Live || !c.OverlapPoint(point)) continue;
				float z = c.transform.position.z;
				if (best == null || z <= bestZ) { best = c; bestZ = z; }
			}
			return best;
		}
	}
}

// Stand-in for Unity's physics: box-shaped trigger overlaps, raycasts and layers. Nothing is simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		protected virtual Bounds local => new Bounds(Vector3.zero, Vector3.one);
		// The world box of the local box after the object's scale and rotation.
		public Bounds bounds => Engine.WorldBox(transform, local);
		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Bounds b = bounds;
			return new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));
		}
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Physics.Cast(this, ray.origin, ray.direction, maxDistance, out hit);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		protected override Bounds local => new Bounds(center, size);
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		/// <summary>
		/// The mesh counts as its bounding box for overlaps and raycasts here; Unity tests the
		/// mesh's own triangles.
		/// </summary>
		protected override Bounds local => sharedMesh != null ? sharedMesh.bounds : base.local;
	}

	public class Collision { }
	public class Rigidbody : Component { }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		static readonly List<string> named = new List<string>();
		public static int NameToLayer(string name)
		{
			if (name == "Default") return 0;
			if (name == "UI") return 5;
			// An unknown name is given the next layer from 8 upward in this stub; Unity returns -1
			// for it.
			if (!named.Contains(name)) named.Add(name);
			return 8 + named.IndexOf(name);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
		// The nearest enabled collider along the ray within the distance and layer mask.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = ~4)
		{
			hit = default;
			bool found = false;
			foreach (Collider c in Engine.Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (Cast(c, origin, direction, maxDistance, out RaycastHit h) && (!found || h.distance < hit.distance))
				{
					hit = h;
					found = true;
				}
			}
			return found;
		}

		// Slab test against the collider's world box; a ray that starts inside does not hit it.
		internal static bool Cast(Collider c, Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hit)
		{
			hit = default;
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			Bounds b = c.bounds;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (origin[i] < b.min[i] || origin[i] > b.max[i]) return false;
					continue;
				}
				float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Math.Min(tmax, t2);
			}
			if (tmin > tmax || tmin < 0 || tmin > maxDistance) return false;
			Vector3 normal = Vector3.zero;
			normal[axis] = d[axis] > 0 ? -1 : 1;
			hit = new RaycastHit { point = origin + d * tmin, distance = tmin, normal = normal, collider = c };
			return true;
		}
	}
}

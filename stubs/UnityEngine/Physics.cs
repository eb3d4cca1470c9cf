// Stand-in for the Unity engine's physics queries: rays against enabled box and sphere colliders; no simulation
// (collisions and triggers reach scripts as messages the host sends).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint (float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public class Collision
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!enabled || !Intersect(ray, out float distance) || distance > maxDistance)
				return false;
			hitInfo = new RaycastHit { collider = this, distance = distance, point = ray.GetPoint(distance) };
			return true;
		}

		internal virtual bool Intersect (Ray ray, out float distance)
		{
			distance = 0;
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3(i & 1, i >> 1 & 1, i >> 2 & 1) * 2 - Vector3.one));
					min = new Vector3(Mathf.Min(min.x, corner.x), Mathf.Min(min.y, corner.y), Mathf.Min(min.z, corner.z));
					max = new Vector3(Mathf.Max(max.x, corner.x), Mathf.Max(max.y, corner.y), Mathf.Max(max.z, corner.z));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		// Slab test in the box's own space.
		internal override bool Intersect (Ray ray, out float distance)
		{
			distance = 0;
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float near = float.MinValue, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float half = size[i] * 0.5f;
				if (Mathf.Abs(d[i]) < 1e-8f)
				{
					if (Mathf.Abs(o[i]) > half)
						return false;
					continue;
				}
				float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			if (far < Mathf.Max(near, 0))
				return false;
			// A ray that starts inside the box hits at distance 0 here; Unity's Physics.Raycast
			// does not report a collider its ray starts inside.
			distance = Mathf.Max(near, 0);
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		float worldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * worldRadius * 2); } }

		internal override bool Intersect (Ray ray, out float distance)
		{
			Vector3 oc = ray.origin - transform.TransformPoint(center);
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - worldRadius * worldRadius;
			float disc = b * b - c;
			distance = disc < 0 ? 0 : -b - Mathf.Sqrt(disc);
			if (disc >= 0 && distance < 0)
				distance = Mathf.Max(-b + Mathf.Sqrt(disc), 0);
			return disc >= 0 && -b + Mathf.Sqrt(disc) >= 0;
		}
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast (Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		// The nearest enabled collider of an active object on a layer in the mask.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if ((layerMask & 1 << c.gameObject.layer) != 0 && c.Raycast(ray, out RaycastHit hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			return found;
		}
	}
}

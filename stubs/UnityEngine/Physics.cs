// Stand-in for the Unity engine: colliders and ray/capsule casts against their bounds (plain boxes).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set { mEnabled = value; }
		}

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, transform.lossyScale); }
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
				Vector3 s = transform.lossyScale;
				// The size is not widened for rotation here, while Unity's bounds enclose the
				// rotated box.
				return new Bounds(transform.position + transform.rotation * Vector3.Scale(center, s), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)));
			}
		}
	}

	public class CapsuleCollider : Collider
	{
		public int direction = 1;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, Vector3.zero, out hitInfo, distance, layerMask);
		}

		// The capsule is swept as the box around it.
		public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Vector3 lo = Vector3.Min(point1, point2), hi = Vector3.Max(point1, point2);
			Vector3 half = (hi - lo) * 0.5f + Vector3.one * radius;
			return Cast((lo + hi) * 0.5f, direction, half, out hitInfo, distance, layerMask);
		}

		static bool Cast(Vector3 origin, Vector3 direction, Vector3 half, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (GameObject go in EngineHost.AllObjects)
			{
				if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy)
					continue;
				foreach (Component comp in go.mComponents)
				{
					var c = comp as Collider;
					if (c == null || !c.enabled || c.mDestroyed)
						continue;
					Bounds b = c.bounds;
					b.extents += half;
					if (Hit(b, origin, dir, out float t) && t <= distance && t < best)
					{
						best = t;
						hitInfo = new RaycastHit { collider = c, point = origin + dir * t };
					}
				}
			}
			return hitInfo.collider != null;
		}

		static bool Hit(Bounds b, Vector3 o, Vector3 d, out float t)
		{
			float near = 0f, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (os[i] < lo[i] || os[i] > hi[i])
					{
						t = 0f;
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
				if (t1 > t2)
					(t1, t2) = (t2, t1);
				near = Math.Max(near, t1);
				far = Math.Min(far, t2);
				if (near > far)
				{
					t = 0f;
					return false;
				}
			}
			// A ray that starts inside a box hits it at distance 0 here; Unity skips colliders the
			// ray starts inside.
			t = near;
			return true;
		}
	}
}

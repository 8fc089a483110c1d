// UnityEngine.Physics: working replacement of the queries the code makes, tested against the active colliders' bounds in the loaded scenes.
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = -1;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Cast(ray, 0f, out hitInfo, maxDistance, layerMask);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Cast(ray, radius, out hitInfo, maxDistance, layerMask);

		private static bool Cast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			float best = maxDistance;
			bool found = false;
			foreach (Collider collider in Colliders(layerMask))
			{
				float? distance = radius > 0f ? Sweep(ray, collider.bounds, radius) : Intersect(ray, collider.bounds, 0f);
				if (distance.HasValue && distance.Value <= best)
				{
					best = distance.Value;
					found = true;
					hitInfo = new RaycastHit { collider = collider, distance = best, point = ray.GetPoint(best) };
				}
			}
			return found;
		}

		private static System.Collections.Generic.IEnumerable<Collider> Colliders(int layerMask) =>
			EngineHost.AllGameObjects()
				.Where(go => go.activeInHierarchy && ((1 << go.layer) & layerMask) != 0)
				.SelectMany(go => go.GetComponents<Collider>())
				.Where(c => c.enabled && !c.isTrigger);

		/// <summary>Distance along the ray at which a sphere of the radius first touches the box, or null when it misses.</summary>
		private static float? Sweep(Ray ray, Bounds bounds, float radius)
		{
			float? enter = Intersect(ray, bounds, radius);
			if (!enter.HasValue)
				return null;
			float step = radius / 50f;
			for (float t = enter.Value; t <= enter.Value + 4f * radius + bounds.size.magnitude; t += step)
			{
				Vector3 p = ray.GetPoint(t);
				Vector3 nearest = Vector3.Max(bounds.min, Vector3.Min(bounds.max, p));
				if ((p - nearest).magnitude <= radius)
					return t;
			}
			return null;
		}

		/// <summary>Distance along the ray to the box grown by the radius (slab test), or null when it misses.</summary>
		private static float? Intersect(Ray ray, Bounds bounds, float radius)
		{
			Vector3 min = bounds.min - Vector3.one * radius, max = bounds.max + Vector3.one * radius;
			float tMin = 0f, tMax = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return null;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tMin = System.Math.Max(tMin, System.Math.Min(t1, t2));
				tMax = System.Math.Min(tMax, System.Math.Max(t1, t2));
				if (tMin > tMax)
					return null;
			}
			return tMin;
		}
	}
}

// UnityEngine.Physics: working replacement of the queries the code makes, tested against the active colliders' bounds in the loaded scenes, and of the trigger and collision messages of their bounds' contacts.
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

		/// <summary>Every collider the ray crosses, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Colliders(layerMask)
				.Where(c => !c.bounds.Contains(ray.origin))
				.Select(c => (collider: c, distance: Intersect(ray, c.bounds, 0f)))
				.Where(h => h.distance.HasValue && h.distance.Value <= maxDistance)
				.OrderBy(h => h.distance.Value)
				.Select(h => new RaycastHit { collider = h.collider, distance = h.distance.Value, point = ray.GetPoint(h.distance.Value) })
				.ToArray();

		/// <summary>The colliders (triggers too) whose bounds touch the box; the box's rotation is not applied.</summary>
		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = AllLayers)
		{
			var box = new Bounds(center, halfExtents * 2f);
			return EngineHost.AllGameObjects()
				.Where(go => go.activeInHierarchy && ((1 << go.layer) & layerMask) != 0)
				.SelectMany(go => go.GetComponents<Collider>())
				.Where(c => c.enabled && c.bounds.Intersects(box))
				.ToArray();
		}

		/// <summary>Every collider made since the engine's reset and not destroyed, which the physics step looks through rather than walking the scenes' objects each frame.</summary>
		internal static readonly System.Collections.Generic.List<Collider> s_colliders = new System.Collections.Generic.List<Collider>();

		private static System.Collections.Generic.HashSet<(Collider, Collider)> s_contacts = new System.Collections.Generic.HashSet<(Collider, Collider)>();

		/// <summary>
		/// The physics step (no motion is simulated): OnTriggerEnter/Exit when a collider's bounds begin or stop to
		/// overlap a trigger's, OnCollisionEnter when two colliders' bounds begin to overlap and one has a Rigidbody.
		/// </summary>
		internal static void Step()
		{
			s_colliders.RemoveAll(c => c.m_destroyed);
			var colliders = s_colliders.Where(c => c.gameObject != null && c.gameObject.activeInHierarchy)
				.Select(c => (collider: c, bounds: c.bounds, body: c.GetComponentInParent<Rigidbody>(true)))
				.Where(c => c.collider.enabled && (c.body == null || c.body.detectCollisions)).ToArray();
			var contacts = new System.Collections.Generic.HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					var (a, b) = (colliders[i], colliders[j]);
					bool trigger = a.collider.isTrigger != b.collider.isTrigger;
					if (a.collider.gameObject != b.collider.gameObject && (a.body == null || a.body != b.body) && (trigger || !a.collider.isTrigger && (a.body != null || b.body != null)) && Overlap(a.bounds, b.bounds))
						contacts.Add((a.collider, b.collider));
				}
			var live = new System.Collections.Generic.HashSet<Collider>(colliders.Select(c => c.collider));
			foreach (var (a, b) in s_contacts.Where(pair => !contacts.Contains(pair) && live.Contains(pair.Item1) && live.Contains(pair.Item2) && (pair.Item1.isTrigger || pair.Item2.isTrigger)))
				Message(a, b, "OnTriggerExit");
			foreach (var (a, b) in contacts.Where(pair => !s_contacts.Contains(pair)))
				Message(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
			s_contacts = contacts;
		}

		/// <summary>Whether the boxes overlap, not only touch (a flat box, such as a drawn mesh's, meets what it lies in).</summary>
		private static bool Overlap(Bounds a, Bounds b)
		{
			for (int i = 0; i < 3; i++)
			{
				float low = System.Math.Max(a.min[i], b.min[i]), high = System.Math.Min(a.max[i], b.max[i]);
				if (high < low || high == low && a.size[i] > 0f && b.size[i] > 0f)
					return false;
			}
			return true;
		}

		private static void Message(Collider a, Collider b, string message)
		{
			bool collision = message == "OnCollisionEnter";
			EngineHost.Send(a.gameObject, message, collision ? new Collision { collider = b } : b);
			EngineHost.Send(b.gameObject, message, collision ? new Collision { collider = a } : a);
		}

		private static bool Cast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			float best = maxDistance;
			bool found = false;
			foreach (Collider collider in Colliders(layerMask))
			{
				// As in Unity, a ray that starts inside a collider does not detect it.
				if (radius <= 0f && collider.bounds.Contains(ray.origin))
					continue;
				float? distance = radius > 0f ? Sweep(ray, collider.bounds, radius) : Intersect(ray, collider.bounds, 0f);
				if (distance.HasValue && distance.Value <= best)
				{
					best = distance.Value;
					found = true;
					hitInfo = new RaycastHit { collider = collider, distance = best, point = ray.GetPoint(best) };
					hitInfo.textureCoord = TextureCoord(ray, collider.bounds, hitInfo.point);
				}
			}
			return found;
		}

		private static System.Collections.Generic.IEnumerable<Collider> Colliders(int layerMask) =>
			EngineHost.AllGameObjects()
				.Where(go => go.activeInHierarchy && ((1 << go.layer) & layerMask) != 0)
				.SelectMany(go => go.GetComponents<Collider>())
				.Where(c => c.enabled && !c.isTrigger);

		/// <summary>The hit point on the box face across the ray's main axis, as 0..1 along that face's two sides.</summary>
		private static Vector2 TextureCoord(Ray ray, Bounds bounds, Vector3 point)
		{
			Vector3 size = bounds.size, d = ray.direction, p = point - bounds.min;
			float u = size.x > 0f ? p.x / size.x : 0.5f, v = size.y > 0f ? p.y / size.y : 0.5f, w = size.z > 0f ? p.z / size.z : 0.5f;
			float ax = System.Math.Abs(d.x), ay = System.Math.Abs(d.y), az = System.Math.Abs(d.z);
			if (az >= ax && az >= ay)
				return new Vector2(u, v);
			return ay >= ax ? new Vector2(u, w) : new Vector2(w, v);
		}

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
		internal static float? Intersect(Ray ray, Bounds bounds, float radius)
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

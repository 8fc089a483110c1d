// UnityEngine.Collider, BoxCollider and MeshCollider: working replacement; a collider is the world box of its bounds, which physics queries test.
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField]
		private bool m_Enabled = true;

		[SerializeField]
		private bool m_IsTrigger;

		public Collider() => Physics.s_colliders.Add(this);

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }

		public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

		private PhysicMaterial m_Material;

		/// <summary>The collider's own material (made when it has none).</summary>
		public PhysicMaterial material { get => m_Material ??= new PhysicMaterial(); set => m_Material = value; }

		/// <summary>The world-space box of the collider; a plain collider is a point at its transform.</summary>
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

		/// <summary>A ray against this collider alone.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			float? distance = Physics.Intersect(ray, bounds, 0f);
			bool hit = distance.HasValue && distance.Value <= maxDistance;
			hitInfo = hit ? new RaycastHit { collider = this, distance = distance.Value, point = ray.GetPoint(distance.Value) } : default;
			return hit;
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField]
		private Vector3 m_Center;

		[SerializeField]
		private Vector3 m_Size = Vector3.one;

		public Vector3 center { get => m_Center; set => m_Center = value; }

		public Vector3 size { get => m_Size; set => m_Size = value; }

		public override Bounds bounds
		{
			get
			{
				Vector3 e = size * 0.5f;
				var box = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					box.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return box;
			}
		}
	}
}

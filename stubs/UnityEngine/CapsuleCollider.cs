// UnityEngine.CapsuleCollider: working replacement; physics queries test the box around its capsule.
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		[SerializeField]
		private Vector3 m_Center;

		[SerializeField]
		private float m_Radius = 0.5f;

		[SerializeField]
		private float m_Height = 2f;

		public Vector3 center { get => m_Center; set => m_Center = value; }

		public float radius { get => m_Radius; set => m_Radius = value; }

		public float height { get => m_Height; set => m_Height = value; }

		/// <summary>The capsule stands along its local Y axis.</summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 e = new Vector3(radius, Mathf.Max(radius, height * 0.5f), radius);
				var box = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					box.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return box;
			}
		}
	}
}

// UnityEngine.SphereCollider: working replacement; physics queries test the box around its sphere.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		[SerializeField]
		private Vector3 m_Center;

		[SerializeField]
		private float m_Radius = 0.5f;

		public Vector3 center { get => m_Center; set => m_Center = value; }

		public float radius { get => m_Radius; set => m_Radius = value; }

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
			}
		}
	}
}

// UnityEngine.RaycastHit: working replacement of what a physics query reports.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }

		public float distance { get; set; }

		public Collider collider { get; set; }

		/// <summary>Where the hit lies on the collider's face across the ray, 0..1 on each side of that face.</summary>
		public Vector2 textureCoord { get; set; }

		public Transform transform => collider == null ? null : collider.transform;
	}
}

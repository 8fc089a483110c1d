// UnityEngine.RaycastHit: working replacement of what a physics query reports.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }

		public float distance { get; set; }

		public Collider collider { get; set; }

		/// <summary>Where the hit lies on the collider's front face (0..1 across its box in x and y).</summary>
		public Vector2 textureCoord { get; set; }

		public Transform transform => collider == null ? null : collider.transform;
	}
}

// UnityEngine.RaycastHit: working replacement of what a physics query reports.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }

		public float distance { get; set; }

		public Collider collider { get; set; }

		public Transform transform => collider == null ? null : collider.transform;
	}
}

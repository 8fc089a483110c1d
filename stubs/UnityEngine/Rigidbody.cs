// UnityEngine.Rigidbody: plain stand-in that keeps its state only (no simulation).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }

		public bool useGravity { get; set; } = true;

		public Vector3 velocity { get; set; }
	}
}

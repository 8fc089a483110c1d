// UnityEngine.Rigidbody: plain stand-in; the body is not simulated.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }

		public bool detectCollisions { get; set; } = true;
	}
}

// UnityEngine.Rigidbody2D: plain stand-in that keeps the body's velocity (no physics runs).
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
	}
}

// UnityEngine.Collision: plain stand-in; the host hands it to OnCollisionEnter with the collider that was hit.
namespace UnityEngine
{
	public class Collision
	{
		public Collider collider { get; set; }
	}
}

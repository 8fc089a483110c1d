// UnityEngine.Collider2D: plain stand-in for a 2D collider; state only.
namespace UnityEngine
{
	public class Collider2D : Component
	{
	}
}

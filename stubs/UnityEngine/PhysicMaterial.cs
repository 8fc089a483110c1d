// UnityEngine.PhysicMaterial: plain stand-in holding a collider's friction values; no physics reads them.
namespace UnityEngine
{
	public class PhysicMaterial : Object
	{
		public float dynamicFriction { get; set; }
	}
}

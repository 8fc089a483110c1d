// UnityEngine.Mesh: working replacement holding the mesh's local bounds, which a MeshCollider takes as its box.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
	}
}

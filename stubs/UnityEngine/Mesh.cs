// UnityEngine.Mesh: plain stand-in that keeps the mesh's vertices and triangles.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];

		public int[] triangles { get; set; } = new int[0];
	}
}

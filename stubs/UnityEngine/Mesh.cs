// UnityEngine.Mesh: plain stand-in that keeps the mesh's vertices, triangles, uvs and local bounds, recalculated from the vertices (nothing is drawn); a MeshCollider takes the bounds as its box.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];

		public int[] triangles { get; set; } = new int[0];

		public Vector2[] uv { get; set; } = new Vector2[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
			uv = new Vector2[0];
			bounds = new Bounds();
		}

		/// <summary>The box of the vertices (an empty box at the origin without vertices).</summary>
		public void RecalculateBounds()
		{
			var box = new Bounds(vertices.Length == 0 ? Vector3.zero : vertices[0], Vector3.zero);
			foreach (Vector3 vertex in vertices)
				box.Encapsulate(vertex);
			bounds = box;
		}

		public void RecalculateNormals()
		{
		}

		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
	}
}

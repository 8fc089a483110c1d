// UnityEngine.MeshFilter: plain stand-in holding the mesh it shows.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		[SerializeField]
		private Mesh m_Mesh;

		public Mesh mesh { get => m_Mesh ??= new Mesh(); set => m_Mesh = value; }

		public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }
	}
}

// UnityEngine.MeshCollider: working replacement; the world box of its mesh's bounds (without a mesh, its renderer's bounds, else a unit box), which physics queries test.
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		[SerializeField]
		private Mesh m_Mesh;

		public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }

		public override Bounds bounds
		{
			get
			{
				if (sharedMesh == null && GetComponent<Renderer>() is Renderer renderer && renderer.bounds.size != Vector3.zero)
					return renderer.bounds;
				Bounds local = sharedMesh == null ? new Bounds(Vector3.zero, Vector3.one) : sharedMesh.bounds;
				var box = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					box.Encapsulate(transform.TransformPoint(local.center + Vector3.Scale(local.extents, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f))));
				return box;
			}
		}
	}
}

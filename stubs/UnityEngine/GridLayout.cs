// UnityEngine.GridLayout: working replacement; a cell is the floor of the local position over the cell size.
namespace UnityEngine
{
	public class GridLayout : Behaviour
	{
		[SerializeField]
		private Vector3 m_CellSize = Vector3.one;

		public Vector3 cellSize { get => m_CellSize; set => m_CellSize = value; }

		public Vector3Int WorldToCell(Vector3 worldPosition)
		{
			Vector3 local = transform.InverseTransformPoint(worldPosition);
			// A hair of tolerance keeps a point on a cell's edge in that cell.
			return Vector3Int.FloorToInt(new Vector3(local.x / cellSize.x + 1e-4f, local.y / cellSize.y + 1e-4f, local.z / cellSize.z + 1e-4f));
		}
	}
}

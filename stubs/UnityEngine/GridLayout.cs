// UnityEngine.GridLayout: working replacement; a cell is the floor of the local position over the cell size, and it lays out its own cells.
namespace UnityEngine
{
	public class GridLayout : Behaviour
	{
		[SerializeField]
		private Vector3 m_CellSize = Vector3.one;

		public Vector3 cellSize { get => m_CellSize; set => m_CellSize = value; }

		/// <summary>The grid laying out the cells: the stand-in's layouts lay out their own.</summary>
		public GridLayout layoutGrid => this;

		/// <summary>The world point at the centre of the cell.</summary>
		public Vector3 GetCellCenterWorld(Vector3Int position) =>
			transform.TransformPoint(Vector3.Scale(new Vector3(position.x + 0.5f, position.y + 0.5f, position.z + 0.5f), cellSize));

		public Vector3Int WorldToCell(Vector3 worldPosition)
		{
			Vector3 local = transform.InverseTransformPoint(worldPosition);
			// A hair of tolerance keeps a point on a cell's edge in that cell.
			return Vector3Int.FloorToInt(new Vector3(local.x / cellSize.x + 1e-4f, local.y / cellSize.y + 1e-4f, local.z / cellSize.z + 1e-4f));
		}
	}
}

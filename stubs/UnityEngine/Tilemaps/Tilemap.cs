// UnityEngine.Tilemaps' Tilemap: working replacement holding the tile assets by cell; the objects it placed are its children, found by the cell they stand in.
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
	public class Tilemap : GridLayout
	{
		[SerializeField]
		private List<Vector3Int> m_Cells = new List<Vector3Int>();

		[SerializeField]
		private List<TileBase> m_Tiles = new List<TileBase>();

		/// <summary>The size of the bounds of the cells holding tiles.</summary>
		public Vector3Int size
		{
			get
			{
				if (m_Cells.Count == 0)
					return Vector3Int.zero;
				Vector3Int min = m_Cells[0], max = m_Cells[0];
				foreach (Vector3Int cell in m_Cells)
				{
					min = new Vector3Int(Mathf.Min(min.x, cell.x), Mathf.Min(min.y, cell.y), Mathf.Min(min.z, cell.z));
					max = new Vector3Int(Mathf.Max(max.x, cell.x), Mathf.Max(max.y, cell.y), Mathf.Max(max.z, cell.z));
				}
				return max - min + new Vector3Int(1, 1, 1);
			}
		}

		public void SetTile(Vector3Int position, TileBase tile)
		{
			int index = m_Cells.IndexOf(position);
			if (index < 0)
			{
				m_Cells.Add(position);
				m_Tiles.Add(tile);
			}
			else
				m_Tiles[index] = tile;
		}

		public T GetTile<T>(Vector3Int position) where T : TileBase
		{
			int index = m_Cells.IndexOf(position);
			return index < 0 ? null : m_Tiles[index] as T;
		}

		public GameObject GetInstantiatedObject(Vector3Int position)
		{
			foreach (Transform child in transform)
				if (WorldToCell(child.position) == position)
					return child.gameObject;
			return null;
		}
	}
}

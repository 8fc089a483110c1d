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

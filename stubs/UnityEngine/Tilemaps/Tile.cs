// UnityEngine.Tilemaps' TileBase and Tile: plain stand-ins; tile assets a tilemap holds by cell.
namespace UnityEngine.Tilemaps
{
	public class TileBase : ScriptableObject
	{
	}

	public class Tile : TileBase
	{
	}
}

// UnityEngine.Vector2Int: working replacement (a pair of whole numbers).
namespace UnityEngine
{
	public struct Vector2Int
	{
		public Vector2Int(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public int x { get; set; }

		public int y { get; set; }
	}
}

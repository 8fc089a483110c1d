// UnityEngine.Vector2Int: working replacement of the integer vector the code reads.
namespace UnityEngine
{
	[System.Serializable]
	public struct Vector2Int
	{
		public int x;
		public int y;

		public Vector2Int(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}
}

// UnityEngine.Vector2Int: working replacement of the integer vector the code reads and computes with.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2Int : IEquatable<Vector2Int>
	{
		public int x;
		public int y;

		public Vector2Int(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2Int up => new Vector2Int(0, 1);
		public static Vector2Int down => new Vector2Int(0, -1);
		public static Vector2Int left => new Vector2Int(-1, 0);
		public static Vector2Int right => new Vector2Int(1, 0);

		public static Vector2Int operator +(Vector2Int a, Vector2Int b) => new Vector2Int(a.x + b.x, a.y + b.y);

		public static bool operator ==(Vector2Int a, Vector2Int b) => a.x == b.x && a.y == b.y;

		public static bool operator !=(Vector2Int a, Vector2Int b) => !(a == b);

		/// <summary>
		/// This stub makes the conversion explicit, so a Vector2Int needs a cast to become a
		/// Vector3Int; Unity's Vector2Int converts implicitly.
		/// </summary>
		public static explicit operator Vector3Int(Vector2Int v) => new Vector3Int(v.x, v.y, 0);

		public static explicit operator Vector2Int(Vector3Int v) => new Vector2Int(v.x, v.y);

		public bool Equals(Vector2Int other) => this == other;

		public override bool Equals(object obj) => obj is Vector2Int other && this == other;

		public override int GetHashCode() => HashCode.Combine(x, y);

		public override string ToString() => $"({x}, {y})";
	}
}

using UnityEngine;

namespace Module.Dots
{
    /// <summary>The four sides of a cell: open on the one side its path leaves it through, closed on the others.</summary>
    public class TileCollider
    {
        private Vector2Int m_way;

        public bool Up { get => m_way == Vector2Int.up; set => Open(Vector2Int.up, value); }
        public bool Down { get => m_way == Vector2Int.down; set => Open(Vector2Int.down, value); }
        public bool Left { get => m_way == Vector2Int.left; set => Open(Vector2Int.left, value); }
        public bool Right { get => m_way == Vector2Int.right; set => Open(Vector2Int.right, value); }

        /// <summary>Whether the path leaves the cell at all.</summary>
        public bool IsOpen => m_way != default;

        /// <summary>The side the path leaves the cell through; zero while it leaves through none.</summary>
        public Vector2Int Way => m_way;

        /// <summary>Closes the cell's sides: no path leaves it.</summary>
        public void Close() => m_way = default;

        private void Open(Vector2Int side, bool open)
        {
            if (open)
                m_way = side;
            else if (m_way == side)
                m_way = default;
        }
    }
}

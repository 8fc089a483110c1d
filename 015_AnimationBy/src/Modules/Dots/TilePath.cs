using UnityEngine;

namespace Module.Dots
{
    /// <summary>
    /// A cell's path: the parent of its pieces, active where the cell takes a path, and its ways, all locked once
    /// a path leaves the cell (a cell carries one path).
    /// </summary>
    public class TilePath
    {
        private readonly TileCollider m_collider;

        public TilePath(Transform parent, TileCollider collider)
        {
            Parent = parent;
            m_collider = collider;
        }

        public Transform Parent { get; }

        public bool AreAllWaysLocked() => m_collider.IsOpen;
    }
}

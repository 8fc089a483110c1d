using UnityEngine;

namespace InsertChip
{
    /// <summary>
    /// The place a chip goes in: a chip let go inside the socket's collider is set into it.
    /// </summary>
    public class Socket : MonoBehaviour
    {
        public bool IsHit(Chip chip)
        {
            Bounds bounds = GetComponent<Collider>().bounds;
            Vector3 position = chip.transform.position;
            return position.x >= bounds.min.x && position.x <= bounds.max.x
                && position.y >= bounds.min.y && position.y <= bounds.max.y;
        }
    }
}

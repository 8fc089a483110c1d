using UnityEngine;

public static class Vector2IntExtensions
{
    /// <summary>Whether the value lies between x and y, both included.</summary>
    public static bool Contains(this Vector2Int bounds, int value) => value >= bounds.x && value <= bounds.y;
}

using UnityEngine;

namespace LevelsApi.Utilities
{
    public static class PositionExtensions
    {
        /// <summary>
        /// The world point under the screen point on the plane z = 0, where the levels lie, seen by the main
        /// camera looking along z.
        /// </summary>
        public static Vector3 FromScreenToWorldPosition(this Vector2 screenPosition)
        {
            Camera camera = Camera.main;
            return camera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, -camera.transform.position.z));
        }
    }
}

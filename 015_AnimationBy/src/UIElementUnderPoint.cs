using UnityEngine;

/// <summary>
/// Finds the object that a screen point touches (the nearest collider under it), or null.
/// </summary>
public static class UIElementUnderPoint
{
    public static GameObject Find(Vector2 screenPoint)
    {
        Camera camera = Camera.main;
        if (camera == null)
            return null;
        return Physics.Raycast(camera.ScreenPointToRay(screenPoint), out RaycastHit hit, float.PositiveInfinity, Physics.AllLayers)
            ? hit.transform.gameObject
            : null;
    }
}

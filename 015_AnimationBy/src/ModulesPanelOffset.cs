using UnityEngine;

/// <summary>
/// The scale that the bomb takes while it moves to a module.
/// </summary>
public static class ModulesPanelOffset
{
    public static Vector3 Offset { get; set; } = Vector3.one;
}

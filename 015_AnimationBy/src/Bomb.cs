using UnityEngine;

/// <summary>
/// The level's bomb as its runner holds it; ApplyZoom is set while the bomb zooms to a module.
/// </summary>
public class Bomb : MonoBehaviour
{
    public bool ApplyZoom { get; set; }
}

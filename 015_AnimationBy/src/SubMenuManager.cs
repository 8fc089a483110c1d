using UnityEngine;

/// <summary>
/// Keeps the sub menu open over the game, if any.
/// </summary>
public class SubMenuManager
{
    public static SubMenuManager Instance { get; } = new SubMenuManager();

    public GameObject CurrentSubMenu { get; set; }
}

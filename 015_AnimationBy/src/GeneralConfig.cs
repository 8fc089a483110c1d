using UnityEngine;

/// <summary>General settings: the colour a pressed module button shows.</summary>
public class GeneralConfig
{
    public Color pressedModuleColor = new Color(1f, 0f, 0f);
}

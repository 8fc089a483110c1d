using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The colours already picked in the level, by name: a button of a picked colour starts finished.
/// </summary>
public class Picker
{
    public static Picker Instance { get; } = new Picker();

    public readonly Dictionary<string, Color> selectedColors = new Dictionary<string, Color>();
}

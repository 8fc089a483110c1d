using UnityEngine;

/// <summary>
/// Marks a string field that holds a gift id (the editor shows a gift-id picker for it).
/// </summary>
public class GiftIdAttribute : PropertyAttribute
{
}

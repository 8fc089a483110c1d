using UnityEngine;

/// <summary>
/// What the configs share: the root of their asset menu, and the first character of a reward id that
/// names a currency or a customization gift (any other reward id names a character).
/// </summary>
public abstract class AbstractConfig : ScriptableObject
{
    public const string MenuPathPrefix = "Raldetra/";
    public const char CurrencyPrefix = '$';
    public const char CustomizationPrefix = '#';
}

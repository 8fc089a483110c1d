/// <summary>
/// Kinds of useful actions the player takes, counted by PlayerPrefsManager.
/// </summary>
public enum ActionType
{
    Powerup
}

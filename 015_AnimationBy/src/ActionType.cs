/// <summary>
/// The kinds of useful action a player takes, counted by PlayerPrefsManager.AddUsefulAction.
/// </summary>
public enum ActionType
{
    Powerup
}

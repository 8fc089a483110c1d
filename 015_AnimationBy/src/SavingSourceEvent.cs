/// <summary>
/// What a save of the game state follows.
/// </summary>
public enum SavingSourceEvent
{
    GAME_EVENT,
    LEVEL_CHANGE
}

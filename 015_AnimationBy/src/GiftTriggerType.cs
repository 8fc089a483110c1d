/// <summary>What gives an award: reaching a level.</summary>
public enum GiftTriggerType
{
    None,
    Level
}

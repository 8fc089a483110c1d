/// <summary>
/// Sorts module types: the seven types listed in IsTechnicalModule are technical,
/// IsCompletionCounted is true for every other type, and IsFeedback is true only for Feedback.
/// Adding a non-interactive type to the technical list takes it out of completion counting.
/// </summary>
public static class ModuleTypeExtensions
{
    /// <summary>
    /// Базовые служебные компоненты без интерактива
    /// </summary>
    private static bool IsTechnicalModule(this ModuleType moduleType)
    {
        switch (moduleType)
        {
            case ModuleType.HealthBar:
            case ModuleType.KillMark:
            case ModuleType.Button:
            case ModuleType.Door:
            case ModuleType.Switch:
            case ModuleType.MonkeyBarsLever:
            case ModuleType.LeverExtension:
                return true;
        }
        return false;
    }

    public static bool IsCompletionCounted(this ModuleType moduleType)
    {
        return moduleType.IsTechnicalModule()==false;
    }

    public static bool IsFeedback(this ModuleType moduleType)
    {
        if (moduleType == ModuleType.Feedback) return true;
        return false;
    }
}

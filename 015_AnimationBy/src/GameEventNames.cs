/// <summary>
/// The analytics events the result panel logs.
/// </summary>
public static class GameEventNames
{
    public const string FORTUNE_WHEEL_STARTS_PART2 = "fortune_wheel_starts_part2";
    public const string FORTUNE_WHEEL_PROGRESS = "fortune_wheel_progress";
    public const string SHOW_LEVEL_SKIP = "show_level_skip";
    public const string UI_VICTORY_LEVEL_PART_1_SHOWED = "ui_victory_level_part_1_showed";
}

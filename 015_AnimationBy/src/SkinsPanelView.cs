/// <summary>
/// The skins panel (the album of skins) opened from the lobby's skins button.
/// </summary>
public static class SkinsPanelView
{
    public static bool IsSkinsPanelOpened { get; set; }
}

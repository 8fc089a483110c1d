/// <summary>
/// The screens the UI manager shows by name.
/// </summary>
public enum UiScreen
{
    Menu
}

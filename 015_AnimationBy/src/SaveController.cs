/// <summary>The user's saving: saves run at once (SaveUserCommand.Execute), so none is ever under way.</summary>
public static class SaveController
{
    public static bool IsProcessing => false;
}

/// <summary>The bomb tutorial's steps.</summary>
public static class BombTutorialManager
{
    public enum TutorialType
    {
        None,
        Swipe
    }
}

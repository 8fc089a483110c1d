namespace CALRIRO.Tutorial
{
    /// <summary>
    /// The tutorial's steps are to be saved.
    /// </summary>
    public class SaveTutorialStepSignal
    {
    }
}

namespace CALRIRO.Tutorial
{
    /// <summary>
    /// A tutorial step was done.
    /// </summary>
    public class CallTutorialStepSignal
    {
        public TutorialKeys Key { get; }

        public CallTutorialStepSignal(TutorialKeys key)
        {
            Key = key;
        }
    }
}

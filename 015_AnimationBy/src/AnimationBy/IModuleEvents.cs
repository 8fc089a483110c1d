namespace AnimationBy
{
    /// <summary>A trigger state that reacts to its module's start.</summary>
    public interface IModuleEvents
    {
        void StartModule();
    }
}

using UniRx;

namespace Model
{
    /// <summary>
    /// The user's workshop experience: a level and the progress gathered within it.
    /// </summary>
    public class ExperienceComponent
    {
        public IntReactiveProperty Level { get; } = new IntReactiveProperty();
        public IntReactiveProperty Progress { get; } = new IntReactiveProperty();
    }
}

/*
 * Exposes a read-only AnimationBy property for states that carry one.
 */
namespace AnimationBy
{
    public interface IAnimationByState
    {
        AnimationBy AnimationBy { get; }
    }
}

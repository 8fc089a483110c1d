/*
 * Plays the owner as soon as the owner's StartModule calls this state, which happens after the
 * owner has cached its child colliders.
 */
namespace AnimationBy {

    public partial class AnimationByStartModuleState : IAnimationByState, IModuleEvents
    {
        public AnimationBy AnimationBy { get; }

        public AnimationByStartModuleState(AnimationBy animationBy)
        {
            AnimationBy = animationBy;
        }
        
        public void StartModule()
        {
            AnimationBy.Play();
        }
    }

}

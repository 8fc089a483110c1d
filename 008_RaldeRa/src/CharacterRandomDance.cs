using UnityEngine;

/// <summary>
/// Animator state behaviour; entering the state picks one of its dances at random.
/// </summary>
public class CharacterRandomDance : StateMachineBehaviour
{
    [SerializeField]
    protected int m_DanceAnimationsCount = default;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger(CharacterAnimatorParameters.idle_animation_index, Random.Range(0, m_DanceAnimationsCount));
    }
}

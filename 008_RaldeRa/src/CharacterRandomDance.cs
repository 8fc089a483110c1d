using UnityEngine;

/// <summary>
/// Animator state behaviour; its enter hook currently does nothing when the state starts.
/// </summary>
public class CharacterRandomDance : StateMachineBehaviour
{
    [SerializeField]
    protected int m_DanceAnimationsCount = default;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}

// UnityEngine.StateMachineBehaviour and AnimatorStateInfo: plain stand-ins; the host calls a state's enter hook.
namespace UnityEngine
{
	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}

	public struct AnimatorStateInfo
	{
	}
}

// UnityEngine.AnimatorStateInfo: working replacement; how far the running animator state is (1 at the end of its first loop).
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; set; }
	}
}

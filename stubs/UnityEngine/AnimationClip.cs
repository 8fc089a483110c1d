// UnityEngine.AnimationClip: plain stand-in that keeps its length in seconds and the time it was last sampled at.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }

		public bool legacy { get; set; }

		public float sampledTime { get; private set; }

		public void SampleAnimation(GameObject go, float time) => sampledTime = time;
	}
}

// UnityEngine.AnimationClip: plain stand-in that keeps its length in seconds.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }

		public bool legacy { get; set; }

		public void SampleAnimation(GameObject go, float time)
		{
		}
	}
}

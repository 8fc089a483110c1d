// UnityEngine.AnimationClip and AnimationEvent: plain stand-ins that keep the clip's length in seconds and its events.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }

		public bool legacy { get; set; }

		public AnimationEvent[] events { get; set; } = new AnimationEvent[0];

		public void SampleAnimation(GameObject go, float time)
		{
		}
	}

	public class AnimationEvent
	{
		public float time { get; set; }

		public string functionName { get; set; }

		public string stringParameter { get; set; }
	}
}

// UnityEngine.AudioSource: plain stand-in that keeps state only (the clips played are recorded).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> PlayedClips = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) => PlayedClips.Add(clip);
	}
}

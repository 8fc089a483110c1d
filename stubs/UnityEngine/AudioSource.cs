// Audio (AudioSource, AudioClip, AudioListener): plain stand-ins that keep state only; PlayOneShot records the clip played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> PlayedOneShots = new List<AudioClip>();

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public float pitch { get; set; } = 1f;

		public bool loop { get; set; }

		public bool isPlaying { get; private set; }

		/// <summary>
		/// Here isPlaying stays true until Stop or Pause is called, while in Unity it turns false
		/// when a clip that does not loop ends.
		/// </summary>
		public void Play() => isPlaying = clip != null;

		public void Stop() => isPlaying = false;

		public void Pause() => isPlaying = false;

		public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) => PlayedOneShots.Add(oneShot);
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;

		public static bool pause { get; set; }
	}
}

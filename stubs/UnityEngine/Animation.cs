// UnityEngine.Animation and AnimationState: plain stand-ins; a played clip counts as playing for its length of the engine's time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		private float m_endTime = float.NegativeInfinity;

		public AnimationClip clip { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				if (!m_states.TryGetValue(name ?? "", out AnimationState state))
					m_states[name ?? ""] = state = new AnimationState { clip = new AnimationClip { name = name } };
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string name) => this[name].clip = clip;

		public bool Play()
		{
			m_endTime = Time.time + (clip == null ? 0f : clip.length);
			return clip != null;
		}

		public bool isPlaying => Time.time < m_endTime;

		public bool Play(string name)
		{
			m_playing = name;
			return Play();
		}

		public bool IsPlaying(string name) => isPlaying && m_playing == name;

		private string m_playing;
	}

	public class AnimationState
	{
		public bool enabled { get; set; }

		public AnimationClip clip { get; set; }

		public float speed { get; set; } = 1f;
	}
}

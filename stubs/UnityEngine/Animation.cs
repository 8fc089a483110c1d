// UnityEngine.Animation and AnimationState: plain stand-ins; a played clip counts as playing for its length of the engine's time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		[SerializeField]
		private SharedTable m_states = new SharedTable();

		/// <summary>The clips are assets: the animation's clones share them.</summary>
		private class SharedTable : Dictionary<string, AnimationState>
		{
		}
		private float m_endTime = float.NegativeInfinity;

		public AnimationClip clip { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				if (!m_states.TryGetValue(name ?? "", out AnimationState state))
					m_states[name ?? ""] = state = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string name) => this[name].clip = clip;

		public bool Play()
		{
			m_endTime = Time.time + (clip == null ? 0f : clip.length);
			return clip != null;
		}

		/// <summary>Plays the named clip for its length (the animation's clip's when the named one has none).</summary>
		public bool Play(string animation)
		{
			m_playing = animation;
			float length = m_states.TryGetValue(animation ?? "", out AnimationState state) && state.clip != null && state.clip.length > 0f ? state.clip.length : clip == null ? 0f : clip.length;
			m_endTime = Time.time + length;
			return true;
		}

		public bool isPlaying => Time.time < m_endTime;

		public System.Collections.IEnumerator GetEnumerator() => m_states.Values.GetEnumerator();

		public bool IsPlaying(string name) => isPlaying && m_playing == name;

		private string m_playing;
	}

	public class AnimationState
	{
		public bool enabled { get; set; }

		public string name { get; set; }

		public AnimationClip clip { get; set; }

		public float speed { get; set; } = 1f;
	}
}

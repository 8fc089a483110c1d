// UnityEngine.Animator: plain stand-in that keeps state only (triggers and parameters are recorded); a trigger or bool that leads to a state the host gave a clip or a length runs that state's behaviours and clip events over the engine's time.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public readonly List<string> Triggers = new List<string>();
		private readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();

		public float speed { get; set; } = 1f;

		/// <summary>Host: the behaviours on the controller's states, as the controller asset holds them.</summary>
		public List<StateMachineBehaviour> Behaviours = new List<StateMachineBehaviour>();

		/// <summary>Host: the states a trigger leads to, by trigger, with their clip lengths.</summary>
		public Dictionary<string, float> StateLengths => m_StateLengths;

		/// <summary>Part of the controller asset: its clones share it.</summary>
		[SerializeField]
		private SharedTable m_StateLengths = new SharedTable();

		private class SharedTable : Dictionary<string, float>
		{
		}

		/// <summary>Host: the clips of the states a trigger or a bool turned on leads to, by its name, as the controller asset holds them.</summary>
		public Dictionary<string, AnimationClip> StateClips => m_StateClips;

		[SerializeField]
		private SharedClips m_StateClips = new SharedClips();

		private class SharedClips : Dictionary<string, AnimationClip>
		{
		}

		private float m_stateLength;
		private float m_stateTime;
		private AnimationClip m_clip;

		public T[] GetBehaviours<T>() where T : StateMachineBehaviour => Behaviours.OfType<T>().ToArray();

		public void SetTrigger(string name)
		{
			Triggers.Add(name);
			Enter(name);
		}

		/// <summary>Enters the state the trigger or bool leads to, when the host gave it a clip or a length.</summary>
		private void Enter(string name)
		{
			StateClips.TryGetValue(name, out AnimationClip clip);
			if (clip == null && !StateLengths.ContainsKey(name))
				return;
			m_clip = clip;
			m_stateLength = clip?.length ?? StateLengths[name];
			m_stateTime = 0f;
			foreach (StateMachineBehaviour behaviour in Behaviours.ToArray())
				behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
			AnimatorRunner.Run(this);
		}

		/// <summary>Advances the running state, raising its clip's events that the time passes; tells whether it is still running.</summary>
		internal bool Advance(float deltaTime)
		{
			if (this == null || !isActiveAndEnabled)
				return false;
			float before = m_stateTime;
			AnimationClip clip = m_clip;
			m_stateTime += deltaTime * speed;
			foreach (AnimationEvent e in clip?.events ?? new AnimationEvent[0])
				if (e.time <= m_stateTime && (e.time > before || before == 0f) && clip == m_clip)
					EngineHost.Send(gameObject, e.functionName, e.stringParameter);
			var info = new AnimatorStateInfo { normalizedTime = m_stateLength <= 0f ? 1f : m_stateTime / m_stateLength };
			foreach (StateMachineBehaviour behaviour in Behaviours.ToArray())
				behaviour.OnStateUpdate(this, info, 0);
			return info.normalizedTime < 1f;
		}

		public void SetTrigger(int id) => Triggers.Add(s_names.TryGetValue(id, out string name) ? name : id.ToString());

		private static readonly Dictionary<int, string> s_names = new Dictionary<int, string>();

		public static int StringToHash(string name)
		{
			int hash = name.GetHashCode();
			s_names[hash] = name;
			return hash;
		}

		public void ResetTrigger(string name) => Triggers.Remove(name);

		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			m_parameters[name] = value;
			if (value && !was)
				Enter(name);
		}

		public bool GetBool(string name) => m_parameters.TryGetValue(name, out object v) && (bool)v;

		public void SetInteger(string name, int value) => m_parameters[name] = value;

		public void SetInteger(int id, int value) => SetInteger(s_names.TryGetValue(id, out string name) ? name : id.ToString(), value);

		public int GetInteger(string name) => m_parameters.TryGetValue(name, out object v) ? (int)v : 0;

		public void SetFloat(string name, float value) => m_parameters[name] = value;

		public float GetFloat(string name) => m_parameters.TryGetValue(name, out object v) ? (float)v : 0f;

		public void Play(string stateName) => Triggers.Add(stateName);

		public void Play(string stateName, int layer, float normalizedTime) => Triggers.Add(stateName);

		public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity) => Triggers.Add(stateName);

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(Triggers.Count > 0 ? Triggers[Triggers.Count - 1] : null);
	}

	/// <summary>The hidden object whose Update runs the animators' states.</summary>
	internal class AnimatorRunner : MonoBehaviour
	{
		private static AnimatorRunner s_runner;
		private readonly List<Animator> m_running = new List<Animator>();

		static AnimatorRunner() => EngineHost.Resetting += () => s_runner = null;

		internal static void Run(Animator animator)
		{
			if (s_runner == null)
			{
				s_runner = new GameObject("[Animators]").AddComponent<AnimatorRunner>();
				DontDestroyOnLoad(s_runner.gameObject);
			}
			if (!s_runner.m_running.Contains(animator))
				s_runner.m_running.Add(animator);
		}

		private void Update() => m_running.RemoveAll(animator => !animator.Advance(Time.deltaTime));
	}
}

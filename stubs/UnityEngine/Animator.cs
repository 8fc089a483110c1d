// UnityEngine.Animator: plain stand-in that keeps state only (triggers and parameters are recorded).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public readonly List<string> Triggers = new List<string>();
		private readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();

		public float speed { get; set; } = 1f;

		public void SetTrigger(string name) => Triggers.Add(name);

		public void SetTrigger(int id) => Triggers.Add(s_names.TryGetValue(id, out string name) ? name : id.ToString());

		private static readonly Dictionary<int, string> s_names = new Dictionary<int, string>();

		public static int StringToHash(string name)
		{
			int hash = name.GetHashCode();
			s_names[hash] = name;
			return hash;
		}

		public void ResetTrigger(string name) => Triggers.Remove(name);

		public void SetBool(string name, bool value) => m_parameters[name] = value;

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
}

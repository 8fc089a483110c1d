// UnityEngine.AnimatorStateInfo: plain stand-in; the state an Animator stand-in shows is the last trigger or state it was given, and how far a running state is (1 at the end of its first loop).
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		private readonly string m_name;

		public AnimatorStateInfo(string name)
		{
			m_name = name;
			normalizedTime = 0f;
		}

		public bool IsName(string name) => m_name == name;

		public float normalizedTime { get; set; }
	}
}

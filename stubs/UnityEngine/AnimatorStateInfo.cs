// UnityEngine.AnimatorStateInfo: plain stand-in; the state an Animator stand-in shows is the last trigger or state it was given.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		private readonly string m_name;

		public AnimatorStateInfo(string name)
		{
			m_name = name;
		}

		public bool IsName(string name) => m_name == name;
	}
}

// UnityEngine.AI.NavMeshAgent: plain stand-in; no navigation is computed.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
	}
}

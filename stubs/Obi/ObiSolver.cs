// Obi's ObiSolver (particle physics solver): plain stand-in; a solver is an object in the scene.
using UnityEngine;

namespace Obi
{
	public class ObiSolver : MonoBehaviour
	{
		/// <summary>The contacts of one step of the solver.</summary>
		public class ObiCollisionEventArgs : System.EventArgs
		{
		}
	}
}

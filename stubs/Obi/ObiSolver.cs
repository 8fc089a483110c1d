// Obi's ObiSolver (particle physics solver): plain stand-in; a solver is an object in the scene.
using UnityEngine;

namespace Obi
{
	public class ObiSolver : MonoBehaviour
	{
	}
}

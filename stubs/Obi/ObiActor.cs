// Obi's ObiActor: plain stand-in for an actor (a rope, cloth or fluid emitter); state only: the host sets its solver and particles.
using UnityEngine;

namespace Obi
{
	public class ObiActor : MonoBehaviour
	{
		public ObiSolver solver { get; set; }

		/// <summary>Whether the actor's particles are in its solver.</summary>
		public bool Initialized => solver != null;

		public bool usesColors { get; set; } = true;

		/// <summary>Where each of the actor's particles sits in its solver's arrays.</summary>
		public int[] solverIndices { get; set; } = new int[0];

		public bool AddToSolver(object info) => solver != null;

		public bool RemoveFromSolver(object info) => solver != null;
	}
}

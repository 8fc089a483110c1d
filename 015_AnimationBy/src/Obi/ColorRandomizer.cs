/*
 * Once, in Start, gives each particle of the attached Obi actor a color sampled from the gradient
 * at a random point.
 */
using UnityEngine;

namespace Obi
{
    [RequireComponent(typeof(ObiActor))]
    public class ColorRandomizer : MonoBehaviour
    {

        private ObiActor actor;
        public Gradient gradient;

        private void Start()
        {
            actor = GetComponent<ObiActor>();
            foreach (var solverIndex in actor.solverIndices)
            {
                actor.solver.colors[solverIndex] = gradient.Evaluate(Random.value);
            }
        }
    }
}

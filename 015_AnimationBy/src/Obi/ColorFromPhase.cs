/*
 * Recolors every particle of the attached Obi actor each frame from its phase flags.
 * ObiUtils.MakeColor picks Color.blue or Color.red according to the Fluid flag. While the actor
 * does not use colors, the script calls AddToSolver(null) instead and colors nothing that frame.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace Obi
{
    [RequireComponent(typeof(ObiActor))]
    public class ColorFromPhase : MonoBehaviour
    {
        private ObiActor actor;

        private void Awake()
        {
            actor = GetComponent<ObiActor>();
        }

        private void LateUpdate()
        {
            // Nothing happens until the actor is initialized.
            if (actor.Initialized)
            {
                if (!actor.usesColors)
                    actor.AddToSolver(null);
                else
                {
                    ObiUtils.ParticleFlags flags;
                    // solverIndices maps each actor particle to its slot in the solver's shared
                    // phases and colors arrays.
                    for (int i = 0; i < actor.solverIndices.Length; ++i)
                    {
                        // extract flags from the phases array.
                        flags = ObiUtils.GetFlagsFromPhase(actor.solver.phases[actor.solverIndices[i]]);
                        actor.solver.colors[actor.solverIndices[i]] = ObiUtils.MakeColor((int)flags, ObiUtils.ParticleFlags.Fluid, Color.blue, Color.red);
                    }
                }
            }
        }
    }
}

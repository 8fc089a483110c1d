/*
 * Colors each particle of the attached Obi actor every frame, from green to red according to its
 * speed. The scale is set by sensibility. OnEnable removes an initialized actor from its solver.
 * While the actor does not use colors, LateUpdate calls AddToSolver(null) instead of coloring.
 */
using UnityEngine;

namespace Obi
{
    [RequireComponent(typeof(ObiActor))]
    public class ColorFromVelocity : MonoBehaviour
    {
        private ObiActor actor;
        public float sensibility;

        private void Awake()
        {
            actor = GetComponent<ObiActor>();
        }

        public void OnEnable()
        {
            if (actor != null && actor.Initialized)
                actor.RemoveFromSolver(null);
        }

        private void LateUpdate()
        {
            if (actor.Initialized)
            {
                if (!actor.usesColors)
                    actor.AddToSolver(null);
                else
                {
                    // calculate the velocity range based on user set sensibility:
                    float maxVelocity = 9 - sensibility * 9;

                    // set each active particle's color based on its speed.
                    for (int i = 0; i < actor.solverIndices.Length; i++)
                    {
                        // Color.Lerp clamps its factor to the range 0 to 1, so any speed at or
                        // above the maximum shows pure red. With sensibility 0 the maximum is 9,
                        // so a speed of 4.5 gives the midpoint between green and red.
                        actor.solver.colors[actor.solverIndices[i]] = Color.Lerp(Color.green, Color.red, actor.solver.velocities[actor.solverIndices[i]].magnitude / maxVelocity);
                    }
                }
            }
        }
    }
}

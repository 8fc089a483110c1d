/*
 * While enabled, subscribes to the Obi solver's collision event and makes any Blinker on a touched
 * collider's owner blink for that contact.
 */
using UnityEngine;
using Obi;

[RequireComponent(typeof(ObiSolver))]
public class ColliderHighlighter : MonoBehaviour {

    ObiSolver solver;

    void Awake()
    {
        solver = GetComponent<ObiSolver>();
    }

    void OnEnable()
    {
        solver.OnCollision += Solver_OnCollision;
    }

    void OnDisable()
    {
		solver.OnCollision -= Solver_OnCollision;
	}

    void Solver_OnCollision(object sender, ObiSolver.ObiCollisionEventArgs e)
    {
        foreach (Oni.Contact contact in e.contacts)
        {
            // Only contacts closer than 0.01 count, so colliders that are near but separated are
            // not highlighted.
            if (contact.distance < 0.01)
            {
                var blinker = solver.colliderHandles[contact.other].owner.GetComponent<Blinker>();
                if (blinker != null)
					blinker.Blink();
            }
        }
    }
}

/*
 * Keeps the latest collision event from the Obi solver. In the gizmo pass it draws that event's
 * close contacts between an SDF shape and a non-SDF shape as a blue sphere, line and normal ray in
 * world space.
 */
using UnityEngine;

using Obi;

[RequireComponent(typeof(ObiSolver))]
public class CollisionEventHandler : MonoBehaviour
{
    ObiSolver solver;
    /// <summary>
    /// Overwritten on each collision event and null until the first one, so gizmos show only the
    /// most recent contacts.
    /// </summary>
    ObiSolver.ObiCollisionEventArgs frame;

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
        frame = e;
    }

    void OnDrawGizmos()
    {

        if (frame == null)
            return;

        foreach (Oni.Contact contact in frame.contacts)
        {
            // Visualize active contacts:
            if (contact.distance < 0.001)
            {
                // Contact body indices are resolved through the solver's collider handles to get
                // each side's shape.
                var shapeA = solver.colliderHandles[contact.bodyA].shapeHandle.shape;
                var shapeB = solver.colliderHandles[contact.bodyB].shapeHandle.shape;

                // Visualize only contacts between a fluid particle and a collider:
                if ((shapeA.type == Oni.ColliderShape.ShapeType.SDF && shapeB.type != Oni.ColliderShape.ShapeType.SDF) ||
                    (shapeA.type != Oni.ColliderShape.ShapeType.SDF && shapeB.type == Oni.ColliderShape.ShapeType.SDF))
                {

                    // get positions and transform then to world space.
                    Vector3 point = solver.transform.localToWorldMatrix * contact.pointA;
                    Vector3 endPoint = solver.transform.localToWorldMatrix * contact.pointB;

                    Gizmos.color = Color.blue;

                    // The sphere's radius is the contact distance, and the ray goes back from the
                    // second point along the negated normal by the same length.
                    Gizmos.DrawSphere(point, contact.distance);
                    Gizmos.DrawLine(point, endPoint);

                    // normals seem to be inverted in Unity. (?)
                    Gizmos.DrawRay(endPoint, -contact.normal * contact.distance);
                }
            }

        }
    }
}

/*
 * Sits beside a required Obi solver and keeps a public counter, a 2D target collider and collision
 * state.
 */
using System.Collections.Generic;
using Obi;
using UnityEngine;

[RequireComponent(typeof(ObiSolver))]
public class ObiParticleCounter : MonoBehaviour
{
	private ObiSolver solver;

	public int counter;

	public Collider2D targetCollider;

	private ObiSolver.ObiCollisionEventArgs frame;

	/// <summary>
	/// A hash set stores each particle index at most once.
	/// </summary>
	private HashSet<int> particles;

	private void Awake()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Solver_OnCollision(object sender, ObiSolver.ObiCollisionEventArgs e)
	{
	}
}
